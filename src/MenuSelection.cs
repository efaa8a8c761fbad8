/*
 * Keyboard menu over a list of texts: up and down move a highlight with wrap-around and a click
 * sound, and holding return either starts the first act or quits, depending on the highlighted
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuSelection : MonoBehaviour
{
    public Text[] textArray;
    public AudioClip selectSound;

    private int selection;
    private Color selectionColor;
    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = selectSound;

        selectionColor = new Color(0.85f, 0.84f, 0.2f);
        selection = 0;
        textArray[selection].color = selectionColor;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("up"))
        {
            audioSource.Play();
            textArray[selection].color = Color.white;
            // Wraps around: with three entries, up from 0 selects 2 and down from 2 selects 0.
            if (selection == 0) selection = textArray.Length - 1;
            else selection--;

            textArray[selection].color = selectionColor;
        }

        else if (Input.GetKeyDown("down"))
        {
            audioSource.Play();
            textArray[selection].color = Color.white;
            if (selection == textArray.Length - 1) selection = 0;
            else selection++;

            textArray[selection].color = selectionColor;
        }

        if(Input.GetKey("return"))
        {
            // Entry 0 loads Act1; any other index quits the application.
            if (selection == 0)
                SceneManager.LoadScene("Act1");
            else Application.Quit();
        }
    }
}
