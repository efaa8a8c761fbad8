using UnityEngine;

/// <summary>
/// Pushes the tagged player once per entry; the player must carry a PhysicsController.
/// </summary>
public class ForceApplier : MonoBehaviour
{
    //Applies a 2d force to the player on trigger collide
    public Vector2 force;
    private PhysicsController phys;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            phys = collision.gameObject.GetComponent<PhysicsController>();
            phys.AddForce(force.x, force.y);
        }
    }
}
