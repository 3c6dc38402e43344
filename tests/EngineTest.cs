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
        SceneMgr.Instance.SceneName = null;
    }

    public void Dispose() { Engine.Out = Console.Out; }

    protected static void Frames(float seconds) { Engine.Frames(seconds); }

    /// <summary>The Main Camera and an EventSystem, as every scene has.</summary>
    protected static void CameraAndEvents()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
    }

    protected static T Box<T>(string name, float x, float y, bool trigger = false) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return typeof(T) == typeof(Transform) ? go.GetComponent<T>() : go.AddComponent<T>();
    }

    protected static void Kinematic(Component c) { c.gameObject.AddComponent<Rigidbody2D>().isKinematic = true; }

    protected static bool Printed(string line) { return Engine.Lines.Contains(line); }

    protected static void NoExceptions()
    {
        Assert.DoesNotContain(Engine.Lines, l => l.StartsWith("exception:"));
    }
}
