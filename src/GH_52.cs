/*
 * On each player contact, flips which of two blocks is active, then after half a second swaps
 * which trigger and state-changer pair is active, so the player meets the other pair next time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GH_52 : MonoBehaviour
{
    public GameObject block1, block2, trigger1, trigger2, stateChanger1, stateChanger2;
    /// <summary>
    /// Static, so every GH_52 instance shares one toggle; starting true means the first contact
    /// shows block2 and hides block1.
    /// </summary>
    static bool activation = true;
    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            activation = !activation;
            block1.SetActive(activation);
            block2.SetActive(!activation);
            StartCoroutine(WaitForTrigger());
        }
    }

    private IEnumerator WaitForTrigger()
    {
        yield return new WaitForSeconds(0.5f);
        if (trigger1.activeSelf)
        {
            trigger2.SetActive(true);
            stateChanger2.SetActive(true);
            trigger1.SetActive(false);
            stateChanger1.SetActive(false);
        }
        else
        {
            trigger1.SetActive(true);
            stateChanger1.SetActive(true);
            trigger2.SetActive(false);
            stateChanger2.SetActive(false);
        }
    }
}
