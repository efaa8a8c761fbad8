/*
 * Holds the player in a goal pose: entry freezes the body and plays the goal animation at half
 * speed, and since OnExecute is empty the state never ends on its own.
 */
using UnityEngine;

public class GoalState : State
{

    public GoalState() { }

    public override void OnEnter(StateMachine stateM, PhysicsController phys, PlayerController playerC, Animator anim, SpriteRenderer sr)
    {
        stateMachine = stateM;
        physicController = phys;
        playerController = playerC;
        animator = anim;
        sRenderer = sr;

        // Set animations and variables that this state needs 
        physicController.FlipFreezeRotation(true);
        physicController.FreezePositions(true, false);
        animator.Play("Goal");
        animator.speed = 0.5f;
    }

    public override void OnExecute()
    {
    }

    /// <summary>
    /// The 0.5 animator speed is not reset here.
    /// </summary>
    public override void OnExit()
    {
    }

}
