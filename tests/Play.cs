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

    /// <summary>Opens Act1 and waits until the player can move.</summary>
    public static GameObject Act1()
    {
        Open("Act1");
        return WaitForPlay();
    }

    /// <summary>Waits until the title cards are gone and the player can move.</summary>
    public static GameObject WaitForPlay()
    {
        for (int i = 0; i < 400 && GameController.instance.currentState != GameController.instance.playState; i++) Host.Frame();
        Assert.Same(GameController.instance.playState, GameController.instance.currentState);
        Host.TakeSounds();
        return GameObject.Find("Player");
    }

    /// <summary>Moves the player there, standing still.</summary>
    public static void Put(GameObject player, float x, float y = 0.16f)
    {
        player.transform.position = new Vector3(x, y, 0);
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
    }

    /// <summary>Runs frames and counts the times the object goes up again after falling.</summary>
    public static int Hops(Transform hopper, int frames)
    {
        int hops = 0;
        for (float last = hopper.position.y, fell = 0; frames-- > 0; last = hopper.position.y)
        {
            Host.Frame();
            if (hopper.position.y > last && fell > 0) hops++;
            fell = last - hopper.position.y;
        }
        return hops;
    }

    public static void Frames(int count, params string[] keys)
    {
        for (int i = 0; i < count; i++) Host.Frame(keys);
    }
}
