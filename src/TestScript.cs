/*
 * Drives a Rigidbody2D directly from input each frame: the horizontal axis pushes sideways, space
 * gives an upward push, and an optional check returns the body to zero rotation.
 */
using UnityEngine;

public class TestScript:MonoBehaviour {

    public float dx;
    public float SPEED;
    public bool fixedAngle;
    private Rigidbody2D rb;
    private Collider2D[] colliders;


    private void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        colliders = new Collider2D[10];
        dx = 0;
    }

    private void Update()
    {
        dx = Input.GetAxis("Horizontal");
        // GetKeyDown fires only on the press frame, so holding space pushes up once.
        if (Input.GetKeyDown("space"))
        {
            rb.AddForce(new Vector2(0, 300));
        }


        rb.GetContacts(colliders);


        


        // Force is added every frame, so it is scaled by the frame's share of a physics step.
        rb.AddForce(new Vector2(dx * SPEED * Time.deltaTime / Time.fixedDeltaTime, 0));

        if (fixedAngle)
        {
            FixedAngle();
        }
    }

    private void FixedAngle()
    {
        // This reads the quaternion's z component, not an angle in degrees; when it is exactly 0
        // no MoveRotation call is made.
        if (gameObject.transform.rotation.z < 0)
        {
            rb.MoveRotation(0);
        }
        else if (gameObject.transform.rotation.z > 0)
        {
            rb.MoveRotation(0);
        }
    }

}
