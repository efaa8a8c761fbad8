/*
 * Makes the enemy bob: an upward push at start, then each physics step that finds it below its
 * starting height snaps it back there and pushes again.
 */
using UnityEngine;

/** Logic for the Chopper enemy */
public class ChopperLogic : MonoBehaviour
{
    float startYPosition;
    Vector3 startPosition;
    Rigidbody2D rb;
    Vector2 force = new Vector2(0f, 400f);

    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        startYPosition = gameObject.transform.position.y;
        startPosition = gameObject.transform.position;
        rb.AddForce(force);
    }
    void FixedUpdate()
    {
        if (gameObject.transform.position.y < startPosition.y)
        {
            gameObject.transform.position = startPosition;
            rb.AddForce(force);
        }
    }
}
