using UnityEngine;

public class SpringSound : MonoBehaviour
{
    public GameObject player;
    private AudioSource audioS;

    // Start is called before the first frame update
    void Start()
    {
        audioS = gameObject.GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Plays only for the exact player object assigned, not for anything tagged Player.
        if(collision.gameObject == player)
        {
            audioS.Play();
        }
    }
}
