/*
 * When the player touches it and its state string is SpinningState, switches the player's state
 * machine into states[3] from whatever state is current.
 */
using UnityEngine;

public class StateChanger : MonoBehaviour
{
    public string state;

    private StateMachine playerSM;
    //Works by triggering over the eble with the specified state

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            if(state == "SpinningState")
            {
                playerSM = collision.gameObject.GetComponent<StateMachine>();
                playerSM.ChangeState(playerSM.actualState, playerSM.states[3]);
            }
        }
    }
}
