// Shared by the tests: a new run of the game through the example's host, with what the game logs kept.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World
{
    protected readonly List<string> log = new List<string>();

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own log and a fresh host
    /// start.
    /// </summary>
    protected World()
    {
        // The log is hooked before Host.Start, so start-up messages are kept too.
        Engine.Log = log.Add;
        Host.Start();
    }

    /// <summary>Loads a scene through the Loading Scene, as the menus do, and runs its first frames.</summary>
    protected static void Open(string scene)
    {
        GameManager.Instance.levelToLoad = scene;
        Application.LoadLevel("Loading Scene");
        Engine.Frames(3);
    }

    protected static T Find<T>(string name) where T : Component { return Host.Object(name).GetComponent<T>(); }

    protected void NoErrors() { Assert.Empty(Engine.Errors); }
}
