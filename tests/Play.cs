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

    public static void Frames(int count, params string[] keys)
    {
        for (int i = 0; i < count; i++) Host.Frame(keys);
    }
}
