using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/** Behaviour of the released animals */
public class AnimalBehaviour : MonoBehaviour
{

    SpriteRenderer sr;
    Animator animator;
    Rigidbody2D rb;

    int direction;
    bool touchedGround;


    void Start()
    {
        sr = gameObject.GetComponent<SpriteRenderer>();
        animator = gameObject.GetComponent<Animator>();
        rb = gameObject.GetComponent<Rigidbody2D>();

        /** Sets a random direciton and flips the sprite to the opposite direction */
        direction = Random.Range(1, 3);
        // Random.Range with ints excludes the upper bound, so direction is 1 or 2: 1 moves left
        // with the sprite flipped, 2 moves right.
        if (direction == 1)
        {
            sr.flipX = true; 
        }

        /** Despawns the animal after a certain amount of seconds */
        StartCoroutine(TimeDespawn(3f));
    }

    void Update()
    {
        /** Adds a nice pawn animal effect moving the animal after he falls on the ground */
        if (touchedGround)
        {
            if (direction == 1)
            {
                // A unit force every frame, so the drift speed grows with frame rate and keeps
                // accelerating until despawn.
                rb.AddForce(Vector2.left);
            }
            else
            {
                rb.AddForce(Vector2.right);
            }
        }
    }

    /** Checks for floor touch */
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Floor")
        {
            animator.enabled = true;
            // Until this is set Update applies no force, so the animal only falls before its first
            // floor contact.
            touchedGround = true;

            /** Uppercast on floor touch */
            if (direction == 1)
            {
                // The sideways part matches the push direction chosen in Start, so the hop and the
                // later drift go the same way.
                rb.AddForce(new Vector2(-10, 100));
            }
            else
            {
                rb.AddForce(new Vector2(10, 100));
            }
        }
    }

    /** Method for time despawn */
    IEnumerator TimeDespawn(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // The three-second timer starts in Start, not on landing, so an animal that never reaches
        // the floor is still removed.
        Destroy(gameObject);    
    }
}
