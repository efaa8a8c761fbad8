/*
 * Lets the body rotate while the jump animation plays at a rate tied to horizontal speed, and
 * switches to the machine's second state once nearly still on the ground.
 */
using UnityEngine;

public class SpinningState : State
{
    public SpinningState() { }

    public override void OnEnter(StateMachine stateM, PhysicsController phys, PlayerController playerC, Animator anim, SpriteRenderer sr)
    {
        stateMachine = stateM;
        physicController = phys;
        playerController = playerC;
        animator = anim;
        sRenderer = sr;

        // Set animations and variables that this state needs 
        animator.Play("Jumping");
        physicController.FlipFreezeRotation(false);
    }

    public override void OnExecute()
    {
        // At a velocity.x of 3 the speed is 3 / 2 + 0.1 = 1.6; at rest it stays at 0.1, so the
        // animation never fully stops.
        animator.speed = Mathf.Abs((physicController.velocity.x / 2)) +0.1f;     
        if (Mathf.Abs(physicController.velocity.x) < 0.2f && physicController.inGround)
        {
            stateMachine.ChangeState(this, stateMachine.states[1]);
        }
    }

    public override void OnExit()
    {
        physicController.FlipFreezeRotation(true);
    }
}
