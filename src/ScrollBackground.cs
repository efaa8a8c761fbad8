using UnityEngine;

public class ScrollBackground : MonoBehaviour
{
    public int SCROLLSPEED = 1;

    private Vector3 actualPosition;
    private Vector3 POSITION;

    private RectTransform rectTransform;

    // Start is called before the first frame update
    void Start()
    {
        rectTransform = gameObject.GetComponent<RectTransform>();
        POSITION = rectTransform.position;
    }

    // Update is called once per frame
    void Update()
    {
        actualPosition = rectTransform.position;
        
        // When x reaches 0 the background snaps back to its start, looping the scroll; y is pinned
        // at 475.
        if(actualPosition.x <= 0)
            rectTransform.position = POSITION;
        else
            rectTransform.position = new Vector3(actualPosition.x - SCROLLSPEED, 475, 0);
    }
}
