using UnityEngine;

/** Class for all enemies logic */
public class EnemyController : MonoBehaviour
{

    public GameObject animalChooser;
    public GameObject explosionEffect;

    /** Calls AnimalChooser, the ExplostionEffect and destroys itself */
    public void OnDeath()
    {
        // Both spawns use the current position, and Destroy only takes effect at the end of the
        // frame, so the position is still valid.
        Instantiate(animalChooser, gameObject.transform.position, Quaternion.identity);
        Instantiate(explosionEffect, gameObject.transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
