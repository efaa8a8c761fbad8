/*
 * Fades the attached UI Image back and forth between white and orange: each frame moves t toward 1
 * over DURATION seconds, then resets t and swaps the two end colours so the next pass runs in
 * reverse.
 */
using UnityEngine;
using UnityEngine.UI;

/** Class that changes the color of the background */
public class BackgroundColor : MonoBehaviour
{
    Image image;
    float t;

    Color startColor;
    Color endColor;
    public float DURATION = 5;

    Color color1, color2;


    void Start()
    {
        image = gameObject.GetComponent<Image>();
        startColor = new Color(1.0f, 1.0f, 1.0f);
        endColor = new Color(1.0f, 0.59f, 0.03f);

        color1 = startColor;
        color2 = endColor;
    }

    void Update()
    {

        /** Linear interpolation between colors */
        if (t < 1)
        {
            image.color = Color.Lerp(color1, color2, t);
            // Dividing by DURATION makes one full pass take DURATION seconds whatever the frame
            // rate; with 5, a 60 fps frame adds about 0.0033.
            t += Time.deltaTime/DURATION;
        }
        else
        {
            t = 0.0f;

            // On the frame t reaches 1 the colour is not set, only the direction flips.
            if(color1 == startColor)
            {
                color1 = endColor;
                color2 = startColor; 
            }
            else
            {
                color1 = startColor;
                color2 = endColor; 
            }
       

        }
        
    }
}
