using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds rings, score and time, updates the HUD, and routes trigger hits into state changes.
/// </summary>
public class PlayerController : MonoBehaviour
{
    //Player info variables
    public int rings, score, time;

    //Private bool variables
    private bool isInvincible,stopWatch;

    //UI components
    public Text rings_text, lives_text, score_text, time_seconds, time_minutes;

    //Components
    private PhysicsController phys;
    private Animator anim;
    private SpriteRenderer sRenderer;
    private StateMachine stateMachine;
    private OtherAudioController otherAudioC;

    //GameController reference
    public GameController gameController { get; private set; }

    // Start is called before the first frame update
    void Start()
    {
        gameController = FindObjectOfType<GameController>();
        phys = gameObject.GetComponent<PhysicsController>();
        otherAudioC = gameObject.GetComponentInChildren<OtherAudioController>();

        anim = gameObject.GetComponentInChildren<Animator>();
        sRenderer = gameObject.GetComponentInChildren<SpriteRenderer>();
        stateMachine = gameObject.GetComponent<StateMachine>();

        rings = 0;
        score = 0;
        isInvincible = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Once StopWatch is called the time freezes at its last value.
        if(!stopWatch)
            time = (int)Time.timeSinceLevelLoad;

        rings_text.text = rings.ToString();
        score_text.text = score.ToString();
        lives_text.text = gameController.currentLives.ToString();

        // Seconds and minutes are zero-padded to two digits, so 65 s shows as 01 and 05.
        if (time % 60 < 10)
        {
            time_seconds.text = "0" + (time % 60).ToString();
        }
        else
        {
            time_seconds.text = (time % 60).ToString();
        }

        if(time / 60 < 10)
        {
            time_minutes.text = "0" + (time / 60).ToString();
        }
        else
        {
            time_minutes.text = (time / 60).ToString();
        }
            
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        //Checks if is going through an enemy hurtbox and if player have more than 0 rings.
        if (!isInvincible)
        {
            if (collision.gameObject.tag == "HurtBox")
            {
                //Checks if the player has more than 0 rings to go to the damaged state and stay invincible for 3 seconds.
                if (rings > 0)
                {
                    // states indices 4 and 5 are the damaged and dead states.
                    stateMachine.ChangeState(stateMachine.actualState, stateMachine.states[4]);
                    StartCoroutine(OnInvincible(3));
                    StartCoroutine(FlashOnInvinsible());
                    rings = 0;
                }
                //DEATH
                else
                {
                    otherAudioC.Dead();
                    stateMachine.ChangeState(stateMachine.actualState, stateMachine.states[5]);
                }
            }
            //Checks if player is going to kill the enemy
            else if (collision.gameObject.tag == "HitBox")
            {
                // Jumping or spinning into a hitbox kills the enemy; standing or running into it
                // counts as a hit.
                if (stateMachine.CurrentState() == "JumpingState" || stateMachine.CurrentState() == "SpinningState")
                {
                    collision.gameObject.GetComponentInParent<EnemyController>().OnDeath();
                    otherAudioC.EnemyDeath();

                    // A smaller bounce when still rising keeps the total lift from stacking too
                    // high.
                    if (phys.IsGoingUp())
                        phys.AddForce(0, 200);
                    else
                        phys.AddForce(0, 400);

                    score += 100;
                }
                else if (stateMachine.CurrentState() == "IdleState" || stateMachine.CurrentState() == "RunningState")
                {
                    if (rings > 0)
                    {
                        stateMachine.ChangeState(stateMachine.actualState, stateMachine.states[4]);
                        StartCoroutine(OnInvincible(3));
                        StartCoroutine(FlashOnInvinsible());
                        rings = 0;
                    }
                    //DEATH
                    else
                    {
                        otherAudioC.Dead();
                        stateMachine.ChangeState(stateMachine.actualState, stateMachine.states[5]);
                    }
                }
            }
        }

        //Checks if the player has fallen
        if (collision.gameObject.tag == "Deadbox")
        {
            otherAudioC.Dead();
            stateMachine.ChangeState(stateMachine.actualState, stateMachine.states[5]);
        }
            
        //Checks if the player has picked a ring
        if (collision.gameObject.tag == "Ring")
        {
            Destroy(collision.gameObject);
            otherAudioC.Rings();
            rings++;
        }
            
        // Imp_ tags push the player with a fixed 1000 in the named direction.
        if(collision.gameObject.tag == "Imp_UP")
        {
            phys.AddForce(0, 1000);
        }

        if (collision.gameObject.tag == "Imp_R")
        {
            phys.AddForce(1000, 0);
        }

        if (collision.gameObject.tag == "Imp_L")
        {
            phys.AddForce(-1000, 0);
        }

        if (collision.gameObject.tag == "Imp_D")
        {
            phys.AddForce(0, -1000);
        }
    }

    //Flips the sprite by X
    public void FlipSpriteX()
    {
        sRenderer.flipX = !sRenderer.flipX;
    }

    public void StopWatch()
    {
        stopWatch = true;
    }
    public void Invincible(bool b) 
    {
        isInvincible = b;
    }
    public GameObject GetPlayer() 
    {
        return gameObject;
    }

    //Blinks when invincible
    IEnumerator FlashOnInvinsible()
    {
        //Blink will continue while invinsible is true
        while(isInvincible)
        {
            if (sRenderer.enabled) {
                sRenderer.enabled = false;
            } else
            {
                sRenderer.enabled = true;
            }

            yield return new WaitForSeconds(0.1f);
        }

        //Sets enabled to true when blinking has ended
        sRenderer.enabled = true;
    }

    //On Invincible Coroutine, invincible becomes false after certain seconds.
    IEnumerator OnInvincible(float seconds)
    {
        // Overlapping calls are not tracked; the first to finish clears the flag.
        isInvincible = true;
        yield return new WaitForSeconds(seconds);
        isInvincible = false;
    }

    
}
