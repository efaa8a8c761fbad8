/*
 * Scales this object's RawImage by the screen's pixel dimensions at start and lets any caller fade
 * it toward black, one step per call.
 */
using UnityEngine;
using UnityEngine.UI;
public class FadeScreen : MonoBehaviour
{
    public static float fadeSpeed = 3;
    public static RawImage image;
    // Start is called before the first frame update
    void Start()
    {
        image = gameObject.GetComponent<RawImage>();
        image.rectTransform.localScale = new Vector2(Screen.width, Screen.height);
    }

    public static void FadeToBlack() 
    {
        image.color = Color.Lerp(image.color, Color.black, fadeSpeed * Time.deltaTime);
    }
}
