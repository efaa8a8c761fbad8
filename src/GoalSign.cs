/*
 * Goal post that reacts to the first player contact: it enables its animator, switches the camera,
 * plays sound and particles, then after three seconds stops on the second sprite and moves the
 * game controller to its end state. The triggered flag keeps later contacts from restarting this
 * sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoalSign : MonoBehaviour
{
    public Sprite eggmanSprite, sonicSprite;

    public CameraController cameraController;

    //Components
    private Animator animator;
    private SpriteRenderer sRenderer;
    private ParticleSystem particles;
    private AudioSource audioSource;
    private GameController gameController;
    private bool triggered;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged GameController in the scene when this starts.
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        sRenderer = gameObject.GetComponent<SpriteRenderer>();
        animator = gameObject.GetComponent<Animator>();
        particles = gameObject.GetComponentInChildren<ParticleSystem>();
        audioSource = gameObject.GetComponent<AudioSource>();

        // The animator stays off until touched, so the first sprite shows still.
        animator.enabled = false;
        sRenderer.sprite = eggmanSprite;
        triggered = false;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && !triggered)
        {
            animator.enabled = true;
            StartCoroutine(WaitUntilFinished());
            triggered = true;
        }
    }

    IEnumerator WaitUntilFinished()
    {
        cameraController.ChangeToGoalSign();
        audioSource.Play();
        particles.Play();
        
        yield return new WaitForSeconds(3f);
        animator.enabled = false;
        sRenderer.sprite = sonicSprite;

        particles.Stop();
        gameController.ChangeState(gameController.endState);
    }
}
