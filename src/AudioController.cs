using UnityEngine;

/** Class that controls the player's states sound */
public class AudioController : MonoBehaviour
{
    public AudioClip[] sounds;
    public AudioClip currentsound;

    StateMachine stateMachine;
    AudioSource audioS;

    string currentState;
    string newState;

    void Start()
    {
        //Get player's components
        stateMachine = gameObject.GetComponentInParent<StateMachine>();
        audioS = gameObject.GetComponent<AudioSource>();

        //Start the current clip as empty
        currentsound = null;

        //Save the player's current state
        currentState = stateMachine.CurrentState();
        newState = currentState;
    }
    void Update()
    {
        //If player changes it's current state
        newState = stateMachine.CurrentState();
        // A sound plays only on a change of state, never while a state lasts.
        if (currentState != newState)
        {
            currentState = newState;
            PlayNewStateSound();
        }
    }

    /** Plays the sound once the player changes its state */
    private void PlayNewStateSound()
    {
        // Both branches set the new clip and play it; stopping first cuts off a sound that is
        // still playing.
        if (audioS.isPlaying)
        {
            audioS.Stop();

            //Change the clip depending on the state
            audioS.clip = ChangeSound();
            audioS.Play();
        }
        else
        {
            //Change the clip depending on the state
            audioS.clip = ChangeSound();
            audioS.Play();
        }
    }

    /** Returns the desired sound of the specified state */
    private AudioClip ChangeSound()
    {
        if (currentState == "JumpingState")
        {
            // The order of the sounds array must be jump, spin, damage; a shorter array throws
            // here.
            return sounds[0];
        }
        else if (currentState == "SpinningState")
        {
            return sounds[1];
        }
        else if (currentState == "DamagedState")
        {
            return sounds[2];
        }
        else
        {
            // Other states give a null clip, so Play has nothing to play and the earlier sound
            // stays stopped.
            return null;
        }
    }
}
