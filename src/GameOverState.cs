/*
 * Game state that, when activated, loads the game-over scene and has the game controller destroy
 * its own game object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverState : GameState
{
    public GameOverState()
    {
    }

    public override void OnAwake(GameController gc)
    {
        gameController = gc;
        SceneManager.LoadScene("GameOverScene");
        gameController.Destroyer(gameController.gameObject);
    }

    public override void OnExecute()
    {
    }

    public override void OnExit()
    {
    }
}
