using UnityEngine;
using UnityEngine.SceneManagement;

/** Logic for Jawz enemy */
public class JawzLogic : MonoBehaviour
{
    Vector2 movement;
    float SPEED = 1f;

    void Start()
    {
        /** Stores the start position from which the Jawz moves to the left */
        movement = gameObject.transform.position;
    }
    void Update()
    { 
        // Only x changes, so the Jawz keeps its start height and moves left at one unit per
        // second.
        movement.x -= SPEED * Time.deltaTime;
        gameObject.transform.position = movement;    
    }
}
