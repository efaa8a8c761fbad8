/*
 * Ring that bounces up and to one fixed side on every floor contact and destroys itself three
 * seconds after it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RingBehaviour : MonoBehaviour
{
    private Rigidbody2D rb;
    private int direction;
    // Start is called before the first frame update
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        // The upper bound is exclusive, so this is 1 or 2: 1 pushes left, 2 pushes right.
        direction = Random.Range(1,3);
        StartCoroutine(TimeDespawn(3));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Floor")
        {
            if (direction == 1)
                rb.AddForce(new Vector2(-50, 100));
            else
                rb.AddForce(new Vector2(50, 100));
        }
    }

    IEnumerator TimeDespawn(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        Destroy(gameObject);
    }
}
