using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene from the example's set-ups and runs its frames with keys held, as the example does.</summary>
public static class Play
{
    public static void Open(string scene)
    {
        Host.Reset();
        Scenes.Register();
        Host.Load(scene);
    }

    /// <summary>Opens Act1 and waits until the title cards are gone and the player can move.</summary>
    public static GameObject Act1()
    {
        Open("Act1");
        for (int i = 0; i < 400 && GameController.instance.currentState != GameController.instance.playState; i++) Host.Frame();
        Assert.Same(GameController.instance.playState, GameController.instance.currentState);
        Host.TakeSounds();
        return GameObject.Find("Player");
    }

    public static void Frames(int count, params string[] keys)
    {
        for (int i = 0; i < count; i++) Host.Frame(keys);
    }
}
