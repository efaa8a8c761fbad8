/*
 * Plays the death sequence: on entry the body gets an upward push, a slowed animation and one
 * LifeLost call, then each update waits for it to fall below the camera's lower bound before the
 * game controller switches to reload or game over.
 */
using UnityEngine;

public class DeadState : State
{
    float GAPTODEAD = 5.0f;

    public DeadState() { }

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
        physicController.AddForce(0, 500);
        animator.Play("Dead");
        animator.speed = 0.1f;
        playerController.gameController.LifeLost();
        physicController.SetNoClip(false);

    }

    public override void OnExecute()
    {
        // Waits until the body falls GAPTODEAD units below MinMax_Height.x of the camera controller
        // before reloading or ending the game.
        if (playerController.GetPlayer().transform.position.y < playerController.gameController.mainCamera.GetComponent<CameraController>().MinMax_Height.x - GAPTODEAD)
        {
            // Lives are read after the LifeLost call made on entry.
            if (playerController.gameController.currentLives > 0)
            {
                playerController.gameController.ChangeState(playerController.gameController.reloadState);
            }
            else
            {
                playerController.gameController.ChangeState(playerController.gameController.gameOverState);
            }
        }
    }


    /// <summary>
    /// Nothing is undone here, so the 0.1 animator speed and the position freeze set on entry stay
    /// in place.
    /// </summary>
    public override void OnExit()
    {
 
    }

}
