using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs frames with keys held, as the example does.</summary>
public static class Play
{
    public static void Frames(int count, params string[] keys)
    {
        for (int i = 0; i < count; i++) Host.Frame(keys);
    }
}
