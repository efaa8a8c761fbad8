/*
 * Plays one of three clips on this object's AudioSource, cutting off any clip already playing:
 * index 0 for an enemy death, 1 for rings and 2 for the player's death. The sounds array needs at
 * least three entries.
 */
using UnityEngine;

public class OtherAudioController : MonoBehaviour
{
    public AudioClip[] sounds;
    private AudioSource audioS;
    // Start is called before the first frame update
    void Start()
    {
        // Must run before any of the play methods are called, since they all use audioS.
        audioS = gameObject.GetComponent<AudioSource>();
    }

    public void EnemyDeath()
    {
        if (audioS.isPlaying) 
        {
            audioS.Stop();
            audioS.clip = sounds[0];
            audioS.Play();
        }
            
        else 
        {
            audioS.clip = sounds[0];
            audioS.Play();
        }
    }

    public void Rings()
    {
        if (audioS.isPlaying)
        {
            audioS.Stop();
            audioS.clip = sounds[1];
            audioS.Play();
        }
        else
        {
            audioS.clip = sounds[1];
            audioS.Play();
        }
    }

    public void Dead() 
    {
        if (audioS.isPlaying)
        {
            audioS.Stop();
            audioS.clip = sounds[2];
            audioS.Play();
        }
        else
        {
            audioS.clip = sounds[2];
            audioS.Play();
        }
    }
}
