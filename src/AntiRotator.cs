using UnityEngine;

/** Class that always reset rotation to 0, to avoid enemies rotating after they die */
public class AntiRotator : MonoBehaviour
{
    void Update()
    {
        // Runs every frame, so any rotation physics applies is undone before rendering.
        gameObject.transform.rotation = Quaternion.identity;
    }

}
