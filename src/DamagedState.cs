/*
 * Knocks the player back when damage begins, blocks movement until the body has settled on the
 * ground, then hands control to the machine's first state and restores movement on exit.
 */
using UnityEngine;

public class DamagedState : State
{

    public DamagedState() { }

    public override void OnEnter(StateMachine stateM, PhysicsController phys, PlayerController playerC, Animator anim, SpriteRenderer sr)
    {
        stateMachine = stateM;
        physicController = phys;
        playerController = playerC;
        animator = anim;
        sRenderer = sr;

        // Set animations and variables that this state needs 
        physicController.FlipFreezeRotation(true);

        // The push is opposite to the current horizontal motion; a velocity of exactly 0 counts as
        // rightward, so a standing player is pushed left and up.
        if (physicController.velocity.x >= 0)
        {
            physicController.AddForce(-100, 100);
        }
        else
        {
            physicController.AddForce(100, 100);
        }

        animator.Play("Damaged");
        physicController.CanMove(false);
    }

    public override void OnExecute()
    {
        if (Mathf.Abs(physicController.velocity.x) < 0.1f && Mathf.Abs(physicController.velocity.y) < 0.1f && physicController.inGround)
        {
            stateMachine.ChangeState(this, stateMachine.states[0]);
        }
    }

    public override void OnExit()
    {
        physicController.CanMove(true);
    }

}
