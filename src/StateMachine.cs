/*
 * Runs the player's behaviour as a state machine: StateMachine holds one reused instance of each
 * state and calls the current one's OnExecute every frame. States read input and the physics
 * controller, and switch by calling ChangeState, which exits the old state, enters the new one and
 * then records it. Callers pick states by array index, so the order built in InstatiateStates is a
 * contract shared with CurrentState and with other components.
 */
using UnityEngine;

public class StateMachine : MonoBehaviour
{
    public State actualState;
    public Sprite sonicIdle, sonicUp, sonicDown;
    public State[] states;

    //Components
    private PhysicsController physicController;
    private PlayerController playerController;
    private Animator animator;
    private SpriteRenderer sRenderer;

    // Start is called before the first frame update
    void Start()
    {
        // Components are looked up first because the states are created next and OnEnter needs
        // them immediately.
        SearchComponents();
        InstatiateStates();
        actualState = states[0];
        actualState.OnEnter(this, physicController, playerController, animator, sRenderer);
    }

    // Update is called once per frame
    void Update()
    {
        actualState.OnExecute();
    }

    //Creates every state the player can be in
    private void InstatiateStates()
    {
        // Index order matters: other code picks states by number, such as 3 for spinning, 4 for
        // damaged and 5 for dead, and CurrentState's name list must follow the same order.
        states = new State[7];
        states[0] = new IdleState();
        states[1] = new RunningState();
        states[2] = new JumpingState();
        states[3] = new SpinningState();
        states[4] = new DamagedState();
        states[5] = new DeadState();
        states[6] = new GoalState();
    }

    private void SearchComponents()
    {
        physicController = gameObject.GetComponent<PhysicsController>();
        playerController = gameObject.GetComponent<PlayerController>();
        animator = gameObject.GetComponentInChildren<Animator>();
        sRenderer = gameObject.GetComponentInChildren<SpriteRenderer>();
    }

    //Exits the state a and enters the state b
    public void ChangeState(State a, State b)
    {
        // OnExit runs on a, not necessarily on actualState; while b.OnEnter runs, actualState
        // still refers to the old state.
        a.OnExit();
        b.OnEnter(this, physicController, playerController, animator, sRenderer);
        actualState = b;
    }

    //Returns the name of the current state
    public string CurrentState()
    {
        // Looks the current state up by reference in states; if it is none of them the result is
        // the string NULL.
        string[] names = { "IdleState", "RunningState", "JumpingState", "SpinningState", "DamagedState", "DeadState", "GoalState" };

        for (int i = 0; i < names.Length; i++)
        {
            if (actualState == states[i])
                return names[i];
        }

        return "NULL";
    }
}

/// <summary>
/// Each state receives the machine and the player's components on every OnEnter and keeps them in
/// these fields for OnExecute and OnExit.
/// </summary>
public abstract class State
{
    protected StateMachine stateMachine;

    protected PhysicsController physicController;
    protected PlayerController playerController;
    protected Animator animator;
    protected SpriteRenderer sRenderer;
    public abstract void OnEnter(StateMachine stateM, PhysicsController phys, PlayerController playerC, Animator anim, SpriteRenderer sr);
    public abstract void OnExecute();
    public abstract void OnExit();
    
}

public class IdleState : State
{
    /// <summary>
    /// Set while a look key is held; reset on every entry to idle.
    /// </summary>
    private bool lookDown, lookUp;
    public override void OnEnter(StateMachine stateM, PhysicsController phys, PlayerController playerC, Animator anim, SpriteRenderer sr)
    {
        stateMachine = stateM;
        physicController = phys;
        playerController = playerC;
        animator = anim;
        sRenderer = sr;

        // The animator stays off while idle so the static sprites set here and in SpriteChanges
        // stay visible; OnExit turns it back on.
        animator.enabled = false;
        sr.sprite = stateM.sonicIdle;

        lookDown = false;
        lookUp = false;
    }

    public override void OnExecute()
    {
        // Jumping is checked first; IsMoving only switches if this is still the current state, so
        // a jump wins over a move in the same frame.
        IsJumping();
        IsMoving();
        SpriteChanges();
    }

    public override void OnExit()
    {
        animator.enabled = true;
    }
    private void SpriteChanges()
    {
        // Each branch changes at most one sprite per frame and returns; the look flags keep a pose
        // from being set again until its key is released.
        if (Input.GetKeyDown("down") || Input.GetKeyDown("s")) {
            if (!lookDown)
            {
                lookDown = true;
                sRenderer.sprite = stateMachine.sonicDown;
                return;
            }
        }
        if (Input.GetKeyUp("down") || Input.GetKeyUp("s"))
        {
            if (lookDown)
            {
                lookDown = false;
                sRenderer.sprite = stateMachine.sonicIdle;
                return;
            }
                
        }
        if (Input.GetKeyDown("up") || Input.GetKeyDown("w"))
        {
            if (!lookUp)
            {
                lookUp = true;
                sRenderer.sprite = stateMachine.sonicUp;
                return;
            }
                
        }
        if (Input.GetKeyUp("up") || Input.GetKeyUp("w"))
        {
            if (lookUp)
            {
                lookUp = false;
                sRenderer.sprite = stateMachine.sonicIdle;
            }
        }
    }

    private void IsMoving()
    {
        if (physicController.dx != 0 && stateMachine.actualState == this)
        {
            stateMachine.ChangeState(this, stateMachine.states[1]);
        }
    }

    private void IsJumping()
    {
        if (Input.GetKeyDown("space") && physicController.inGround)
        {
            
            // The state change comes before the upward force, so JumpingState has already reset
            // its landing flag when the impulse is added.
            stateMachine.ChangeState(this, stateMachine.states[2]);
            physicController.AddForce(0, 300);
        }
    }
}

public class RunningState : State
{
    /// <summary>
    /// Tracks which of the two run animations is playing so ChangeAnimation can toggle it.
    /// </summary>
    private string currentAnimation;

    public override void OnEnter(StateMachine stateM, PhysicsController phys, PlayerController playerC, Animator anim, SpriteRenderer sr)
    {
        stateMachine = stateM;
        physicController = phys;
        playerController = playerC;
        animator = anim;
        sRenderer = sr;

        currentAnimation = "Walking";

        animator.Play(currentAnimation);
    }

    public override void OnExecute()
    {
        IsJumping();
        HasStopped();
        // Animation speed follows horizontal speed: an x velocity of 0 gives 0.1, and 6 gives 3.1.
        animator.speed = (Mathf.Abs(physicController.velocity.x) / 2) + 0.1f;
        

        // Hysteresis: the run animation starts above 4.5 and only reverts below 3, so speeds in
        // between keep whichever animation is playing; rotation is unfrozen only while running.
        if (Mathf.Abs(physicController.velocity.x) > 4.5f && currentAnimation == "Walking" && stateMachine.actualState == this)
        {
            ChangeAnimation();
            physicController.FlipFreezeRotation(false);
        }
        else if (Mathf.Abs(physicController.velocity.x) < 3f && currentAnimation == "Running" && stateMachine.actualState == this)
        {
            ChangeAnimation();
            physicController.FlipFreezeRotation(true);
        }

        if ((Input.GetKeyDown("down") || Input.GetKeyDown("s")) && stateMachine.actualState == this) { 
            stateMachine.ChangeState(this, stateMachine.states[3]);
        }
    }


    public override void OnExit()
    {

    }

    private void HasStopped() {
        // IsMoving is true for any nonzero x velocity, so this only returns to idle when x
        // velocity is exactly zero.
        if(!physicController.IsMoving() && stateMachine.actualState == this)
            stateMachine.ChangeState(this, stateMachine.states[0]);
    }

    private void ChangeAnimation()
    {
        if(currentAnimation == "Walking")
            currentAnimation = "Running";
        else currentAnimation = "Walking";

        animator.Play(currentAnimation);
    }

    private void IsJumping()
    {
        if (Input.GetKeyDown("space") && physicController.inGround)
        {
            stateMachine.ChangeState(this, stateMachine.states[2]);
            physicController.AddForce(0, 300);
        }
    }
}

public class JumpingState : State
{
    //Bool to check if the player is on the air to land again
    private bool canLand;

    public override void OnEnter(StateMachine stateM, PhysicsController phys, PlayerController playerC, Animator anim, SpriteRenderer sr)
    {
        stateMachine = stateM;
        physicController = phys;
        playerController = playerC;
        animator = anim;
        sRenderer = sr;

        animator.Play("Jumping");
        // Landing is only allowed after a frame off the ground, so the takeoff frame, when the
        // ground ray still hits, does not end the jump.
        canLand = false;
    }

    public override void OnExecute()
    {
        //Sets the animation speed
        animator.speed = 1f;

        //If the player is off the ground the player can go to idle anim when it touches the ground again
        if (!physicController.inGround) {
            canLand = true;
        }
            

        //Checks if the player can land so it doesnt change the Run animation to Idle when the player is not off the ground jet,
        //and checks if the player is on the ground and the velocity is less than 4 so it doesnt change when the player is jumping higher that a certain height
        if (canLand && physicController.inGround && physicController.velocity.y < 4) {
            //Checks if the user is moving on the X axis changing to Running anim or Idle anim
            if(physicController.velocity.x != 0)
                stateMachine.ChangeState(this, stateMachine.states[1]);
            else stateMachine.ChangeState(this, stateMachine.states[0]);
        }
    }

    public override void OnExit()
    {
        // Rotation is frozen again on leaving the jump, undoing any unfreeze from the running
        // animation.
        physicController.FlipFreezeRotation(true);
    }
}
