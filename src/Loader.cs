/*
 * Instantiates the game controller prefab only when no instance exists yet.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    public GameObject gameController;

    void Awake()
    {
        if(GameController.instance == null) {
            Instantiate(gameController);
        }
    }
}
