/*
 * Gives every test a fresh engine, Random seeded with 1 and an installed host, then moves time
 * only through RunFrame in fixed 1/30 s steps; parallel runs are off because the engine is static
 * and shared.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: a fresh engine, an installed host, and the frame loop at 30 frames a second.</summary>
public abstract class EngineTest
{
    protected const float Frame = 1f / 30f;
    protected readonly HostActivity host = new HostActivity();

    protected EngineTest()
    {
        // Reset must come before Install, since a reset leaves no host installed.
        Engine.Reset();
        Random.InitState(1);
        host.Install();
    }

    protected static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++) Engine.RunFrame(Frame);
    }

    protected static void RunSeconds(float seconds)
    {
        // Rounds a partial frame up, so the run never falls short of the time asked.
        RunFrames((int)System.Math.Ceiling(seconds / Frame));
    }

    protected static Text NewText(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    protected static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
