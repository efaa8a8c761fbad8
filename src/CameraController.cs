using UnityEngine;

/** Camera controller class */
public class CameraController : MonoBehaviour
{

    public GameObject currentAim;
    public GameObject goalSign;

    Vector3 offset;
    Vector3 fixedPosition;


    void Start()
    {
        /** Gets camera offset  */
        offset = transform.position - currentAim.transform.position;
        // The offset from Start is kept, so the camera trails its target at the same distance it
        // had in the scene.
        fixedPosition = currentAim.transform.position + offset;
    }

    void Update()
    {
        FixedCamera();
        // The camera is placed every frame, so after ChangeToGoalSign it moves straight to the
        // sign inside the same limits.
        transform.position = fixedPosition;
    }

    /** Camera limits */
    public Vector2 MinMax_Width = new Vector2();
    public Vector2 MinMax_Height = new Vector2();

    /** Moves the camera only if the player is in between certain camera limits */
    void FixedCamera()
    {
        // Below the midpoint of the range only the minimum can bind, above it only the maximum;
        // for range 0..100, a target x of 30 keeps 30 and x 120 gives 100.
        if (currentAim.transform.position.x + offset.x < (MinMax_Width.x + MinMax_Width.y) / 2)
        {
            fixedPosition.x = Mathf.Max(MinMax_Width.x, currentAim.transform.position.x + offset.x);
        }
        else
        {
            fixedPosition.x = Mathf.Min(currentAim.transform.position.x + offset.x, MinMax_Width.y);
        }

        if(currentAim.transform.position.y + offset.y < (MinMax_Height.x + MinMax_Height.y) / 2)
        {
            fixedPosition.y = Mathf.Max(MinMax_Height.x, currentAim.transform.position.y + offset.y);
        }
        else
        {
            fixedPosition.y = Mathf.Min(currentAim.transform.position.y + offset.y, MinMax_Height.y);
        }
    }

    /** Change players asigned for camera when player hits a SignPost or dies */
    public void ChangeToGoalSign()
    {
        // The offset is not recomputed, so the sign is framed at the player's old offset.
        currentAim = goalSign;
    }
}
