using UnityEngine;

/// <summary>
/// Player movement and grounding on a Rigidbody2D; runs in FixedUpdate so forces match the physics
/// step.
/// </summary>
public class PhysicsController : MonoBehaviour
{
    //Physics constants
    private const float MOV_SPEED = 6f, JUMP_SPEED = 2, GRAVITY = 0.8f;
    /// <summary>
    /// Velocity is clamped to ±6 on each axis.
    /// </summary>
    private Vector2 MAX_LinVELOCITY = new Vector2(6f, 6f), MIN_LinVELOCITY = new Vector2(-6, -6), VEC_ZERO = new Vector2(0, 0);

    private Vector2 fixedVelocity = new Vector2();
    private Vector2 rayPosition;
    private ContactPoint2D[] contacts = new ContactPoint2D[5];
    
    //Ground raycast (declaring as global variables instead of every cycle, saves RAM)
    private Vector2 RAYCASTVECTOR = new Vector2(0, -1);
    private RaycastHit2D groundCheck = new RaycastHit2D();

    //Makes the character stop when is possible for to the player not being able to move.
    private bool canMove = true;

    //State variables
    public float dx, dy;
    public char direction;
    public Vector2 velocity;
    public bool inGround;

    //Components
    private Rigidbody2D rb;
    private PlayerController pC;
    private CircleCollider2D cC;
    
    // Start is called before the first frame update
    void Start()
    {
        //Getting the components
        rb = gameObject.GetComponent<Rigidbody2D>();
        pC = gameObject.GetComponent<PlayerController>();
        cC = gameObject.GetComponent<CircleCollider2D>();
        rayPosition = gameObject.transform.position;

        rb.freezeRotation = true;

        //Setting every variable to their default value
        dx = 0;
        dy = 0;
        velocity = rb.velocity;
        direction = 'R';
        inGround = false;
    }

    private void FixedUpdate()
    {
        if (canMove)
        {
            // GetAxis is smoothed, so dx ramps between -1 and 1 and the force grows with it.
            dx = Input.GetAxis("Horizontal");

            rb.AddForce(new Vector2(dx * MOV_SPEED, 0));

            DirectionControl();
        }
            
        // velocity is sampled before clamping, so readers see this step's unclamped value.
        velocity = rb.velocity;
        
        ModuleCheck();

        GroundControl();
    }

    //Checks the velocity of the character and fixes it if it fits in the min or max.
    private void ModuleCheck()
    {
        // Only the side the player faces is clamped: facing right caps x at 6 but any negative
        // speed is kept.
        if (direction == 'R')
        {
            fixedVelocity.x = Mathf.Min(rb.velocity.x, MAX_LinVELOCITY.x);
        }
        else
        {
            fixedVelocity.x = Mathf.Max(rb.velocity.x, MIN_LinVELOCITY.x);
        }

        if (rb.velocity.y > 0)
        {
            fixedVelocity.y = Mathf.Min(rb.velocity.y, MAX_LinVELOCITY.y);
        }
        else
        {
            fixedVelocity.y = Mathf.Max(rb.velocity.y, MIN_LinVELOCITY.y);
        }

        // The rigidbody velocity is overwritten here every physics step, so larger forces only
        // last until the next step.
        rb.velocity = fixedVelocity;
    }

    //Checks the player input to make the character do actions.
    private void InputControl()
    {
        if (Input.GetKeyDown("space")) 
        {
        }

        if (Input.GetKeyDown("down"))
        {
            if (Input.GetKeyDown("z"))
            {
            }
        }
        else if (Input.GetKeyDown("up"))
        {
        }
        
    }
    //Checks the horizontal velocity and changes the direction.
    private void DirectionControl()
    {
        if (dx > 0 && direction != 'R')
        {
            direction = 'R';
            pC.FlipSpriteX();
        }
        else if (dx < 0 && direction != 'L')
        {
            direction = 'L';
            pC.FlipSpriteX();
        }
    }

    //Checks if there is something below the character and if so it changes the "inGround" to true.
    private void GroundControl()
    {
        // The ray starts 0.161 below the pivot, just under the collider, so it does not hit the
        // player itself, and only reaches 0.1 further.
        rayPosition.Set(gameObject.transform.position.x, gameObject.transform.position.y - 0.161f);

        groundCheck = Physics2D.Raycast(rayPosition, RAYCASTVECTOR, 0.1f);

        // Only colliders tagged Floor count as ground; other solids leave inGround false.
        if (groundCheck && groundCheck.collider.tag == "Floor")
        {
            inGround = true;
        }
        else
        {
            inGround = false;
        }
    }

    //Returns true if the character is moving.
    public bool IsMoving()
    {
        if (rb.velocity.x > 0 || rb.velocity.x < 0)
            return true;
        return false;
    }

    //Sets freezeRotation attribute from the rb to the res value.
    public void FlipFreezeRotation(bool res)
    {
        rb.freezeRotation = res;
    }

    //We pass 2 booleans to see which value we are freezing.
    public void FreezePositions(bool X, bool Y)
    {
        // Each flag is added to the constraints, so a rotation freeze set before stays.
        if (X)
        {
            rb.constraints |= RigidbodyConstraints2D.FreezePositionX;
        }
        if (Y)
        {
            rb.constraints |= RigidbodyConstraints2D.FreezePositionY;
        }
    }

    //Unfreezes every position constraint.
    public void UnfreezeAll()
    {
        rb.constraints = RigidbodyConstraints2D.None;
    }

    //Adds a 2d force into the rb.
    public void AddForce(float x, float y) 
    {
        rb.AddForce(new Vector2(x, y));
    }

    //Sets the CircleCollider2D of the player to the res value.
    public void SetNoClip(bool res)
    {
        // res is the enabled state, so false turns the collider off and lets the player pass
        // through.
        cC.enabled = res;
    }

    //Returns true if the character is going up.
    public bool IsGoingUp()
    {
        if (velocity.y > 0)
            return true;
        else
            return false;
    }

    public void CanMove(bool b) 
    {
        canMove = b;
    }
}
