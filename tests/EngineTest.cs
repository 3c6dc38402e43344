using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, empty PlayerPrefs and no message listeners.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Engine.Reset();
        Engine.Out = System.IO.TextWriter.Null;
        PlayerPrefs.DeleteAll();
        MessageCenter.ClearMsgListener();
    }

    public void Dispose() { Engine.Out = Console.Out; }

    protected static void Frames(float seconds) { Engine.Frames(seconds); }

    protected static bool Printed(string line) { return Engine.Lines.Contains(line); }

    protected static void NoExceptions()
    {
        Assert.DoesNotContain(Engine.Lines, l => l.StartsWith("exception:"));
    }
}
