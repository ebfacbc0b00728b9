using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a test's objects in the engine stand-in.
/// </summary>
public static class TestKit
{
    /// <summary>
    /// Resets the engine, then builds and loads <paramref name="build"/> as build scene 0; its objects are awake on return.
    /// </summary>
    public static void LoadScene(Action build)
    {
        Engine.Reset();
        Engine.AddBuildScene(build);
        SceneManager.LoadScene(0);
        Engine.RunFrame();
    }

    /// <summary>
    /// Runs frames until <paramref name="condition"/> holds; false if it still fails after <paramref name="maxFrames"/>.
    /// </summary>
    public static bool RunUntil(Func<bool> condition, int maxFrames = 600)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (condition())
            {
                return true;
            }

            Engine.RunFrame();
        }

        return condition();
    }
}
