using UnityEngine;

/** Logic for the Laserball of Blastoid enemy */
public class Laserball : MonoBehaviour
{
    Rigidbody2D rb;
    public Vector2 direction;

    void Start()
    {
        /** Adds a planned force to the Laserball */
        rb = gameObject.GetComponent<Rigidbody2D>();
        // One push at spawn, so the flight path comes from the physics body, not from later
        // updates.
        rb.AddForce(direction);
    }
}
