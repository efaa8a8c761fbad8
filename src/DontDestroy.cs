using UnityEngine;

/* class that checks if the gamemanager already exists, otherwise it does not get destroyed */
public class DontDestroy : MonoBehaviour
{

    void Awake()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("GameController");

        // The object counts itself, so more than one means an earlier copy already exists.
        if (objs.Length > 1)
        {
            Destroy(gameObject);
        }

        // DontDestroyOnLoad still runs after the Destroy call, which only takes effect at the end
        // of the frame.
        DontDestroyOnLoad(gameObject);
    }
}
