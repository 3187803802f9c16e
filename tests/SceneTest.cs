using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine and can read what was printed.</summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Host.Reset();
        Console.SetOut(output);
    }

    protected string Log { get { return output.ToString(); } }

    public void Dispose()
    {
        Host.Reset();
        Console.SetOut(console);
    }

    protected static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    /// <summary>Builds objects as a scene: Awake runs once all of them exist.</summary>
    protected static void Scene(Action build) { Host.LoadScene(build); }

    protected static void Frames(int count) { Host.Frames(count); }
}
