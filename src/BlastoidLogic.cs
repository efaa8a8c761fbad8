/*
 * Fires a laserball from a fixed point beside this enemy and plays its "Laser" animation,
 * repeating every five seconds for as long as the object exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/** Behaviour of Blastoid enemy */
public class BlastoidLogic : MonoBehaviour
{
    public GameObject laserball;
    Animator animator;
    Vector3 fixedPosition;

    void Start()
    {
        animator = gameObject.GetComponentInChildren<Animator>();
        // The spawn point is worked out once, 0.2 left and 0.1 above the starting position, so it
        // does not follow later movement.
        fixedPosition = new Vector3(gameObject.transform.position.x - 0.2f, gameObject.transform.position.y + 0.1f, gameObject.transform.position.z);
        StartCoroutine(BlastoidLog());
    }

    /** Coroutine for Blastoid sprite animation and shooting Laserballs */
    IEnumerator BlastoidLog()
    {
        while (true)
        {
            // The first shot comes at once, before any wait.
            Instantiate(laserball, fixedPosition, Quaternion.identity);
            animator.Play("Laser");
            yield return new WaitForSeconds(5);
        }
    }
}
