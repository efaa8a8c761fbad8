using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SecDestroyer : MonoBehaviour
{
    public float seconds;
    void Start()
    {
        StartCoroutine(Destroyer());
    }

    /** Method to destroy the gameobject after a certain amount of seconds */
    IEnumerator Destroyer()
    {
        // The delay is read when the coroutine runs, so seconds must be set before Start.
        yield return new WaitForSeconds(seconds);
        Destroy(gameObject);
    }
}
