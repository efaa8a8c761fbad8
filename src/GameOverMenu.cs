/*
 * Drives the game-over screen as a per-frame state machine: a character runs to the middle, slows,
 * waits for a key or a ten-second countdown, then runs off to the right and a scene loads. Each
 * state block is checked in order within one Update, so a state set by an earlier block also runs
 * the later block in that same frame. The scene that loads depends on whether a key ended the
 * wait.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameOverMenu : MonoBehaviour
{
    public Text timeText;
    public GameObject sonicObject;
    public AudioSource continueSound;

    private enum State 
    {
        RunsToMiddle = 0,
        StopsMiddle = 1,
        WaitMiddle = 2,
        RunsToRight = 3
    }

    private float currentTime;
    private State currentState;

    private float SPEED = 200;
    private bool hasPressedKey;

    // Start is called before the first frame update
    void Start()
    {
        // The countdown only ticks during WaitMiddle; since the cast truncates, the time-out fires
        // once it drops below 1, about nine seconds in, and the text reads 9 after the first
        // frame.
        currentTime = 10;
        hasPressedKey = false;
        currentState = State.RunsToMiddle;
        sonicObject.GetComponent<Animator>().Play("Running");
    }

    // Update is called once per frame
    void Update()
    {
        if (currentState == State.RunsToMiddle) 
        {
            if (sonicObject.transform.position.x < 550)
                sonicObject.transform.Translate(Vector3.right * Time.deltaTime * SPEED);
            else 
            {
                currentState = State.StopsMiddle;
                sonicObject.GetComponent<Animator>().Play("Stopping");
            }
                
        }

        if (currentState == State.StopsMiddle)
        {
            // Entered at an x of 550 or more; SPEED drops by one per frame here, so the slide
            // decelerates until x reaches 650.
            if (sonicObject.transform.position.x > 550 && sonicObject.transform.position.x < 650)
            {
                sonicObject.transform.Translate(Vector3.right * Time.deltaTime * SPEED);
                SPEED -= 1;
            }
            else 
            {
                currentState = State.WaitMiddle;
                sonicObject.GetComponent<Animator>().Play("Waiting");
            }
        }
            

        if (currentState == State.WaitMiddle)
        {
            // A key press wins over a time-out in the same frame.
            if(Input.anyKeyDown) 
            {
                currentState = State.RunsToRight;
                hasPressedKey = true;
                sonicObject.GetComponent<Animator>().Play("Walking");
                gameObject.GetComponent<AudioSource>().Stop();
                continueSound.Play();
            }

            else if((int)currentTime <= 0) 
            {
                currentState = State.RunsToRight;
                hasPressedKey = false;
                sonicObject.GetComponent<Animator>().Play("Walking");
            }

            currentTime = currentTime - Time.deltaTime;
            timeText.text = ((int)currentTime).ToString();
            
        }

        if (currentState == State.RunsToRight)
        {
            // SPEED gains one per frame up to x 750, then holds that speed until x reaches 1350,
            // when the scene loads.
            if (sonicObject.transform.position.x < 750)
            {
                sonicObject.transform.Translate(Vector3.right * Time.deltaTime * SPEED);
                SPEED = SPEED + 1;
            }
                
            else
            {
                if(sonicObject.transform.position.x > 750 && sonicObject.transform.position.x < 1350)
                {
                    sonicObject.transform.Translate(Vector3.right * Time.deltaTime * SPEED);
                }

                else 
                {
                    if (hasPressedKey) SceneManager.LoadScene("Act1");
                    else SceneManager.LoadScene("MenuScene");
                }
                
            }
        }
    }
}
