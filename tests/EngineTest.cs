using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, empty PlayerPrefs and no message listeners.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest() { ResetAll(); }

    /// <summary>Everything as at launch: the engine, PlayerPrefs, the listeners and the game's statics.</summary>
    protected static void ResetAll()
    {
        Engine.Reset();
        Engine.Out = System.IO.TextWriter.Null;
        PlayerPrefs.DeleteAll();
        MessageCenter.ClearMsgListener();
        SceneMgr.Instance.SceneName = null;
        typeof(UICartoonMgr).GetField("_isPlayCartoon", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        LevelManager.Levebool = true;
        ColorBlockManager.gamebool = true;
        NinjaUI.Tips1 = NinjaUI.Tips2 = NinjaTips.TipsBool = true;
        StepDiagram.stepdiagrambool = StepDiagram.inputbool = false;
        Program.RegisterScenes();
    }

    public void Dispose() { Engine.Out = Console.Out; }

    protected static void Frames(float seconds) { Engine.Frames(seconds); }

    /// <summary>The objects every scene has, as the player makes them.</summary>
    protected static void CameraAndEvents() { Engine.Build(() => Layout.Shared()); }

    /// <summary>Loads a scene through the player's layout.</summary>
    protected static void Load(string scene) { Engine.LoadScene(scene); }

    protected static void Tap(float x, float y)
    {
        Engine.Press(x, y);
        Engine.Release();
    }

    /// <summary>Press at one point, move to another, hold there, release.</summary>
    protected static void Drag(Vector3 from, Vector3 to, float hold = 0)
    {
        Engine.Press(from.x, from.y);
        Engine.Move(to.x, to.y);
        Frames(hold);
        Engine.Release();
    }

    protected static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

    /// <summary>The end animation of a game is up, with the first of its voices.</summary>
    protected static void EndAnimationShown(string firstVoice)
    {
        Assert.True(Printed("sound: " + firstVoice));
        Assert.NotNull(GameObject.Find("GameAnimations"));
        NoExceptions();
    }

    /// <summary>The held pointer goes round (x, y) at radius 1 from angle 0, a step of the given degrees a frame
    /// (negative: clockwise), until the frames are up or done says so.</summary>
    protected static void Circle(float x, float y, float degrees, int frames, System.Func<bool> done = null)
    {
        for (int k = 1; k <= frames && (done == null || !done()); k++)
        {
            double a = k * degrees * System.Math.PI / 180;
            Engine.Move(x + (float)System.Math.Cos(a), y + (float)System.Math.Sin(a), Engine.FrameTime);
        }
    }

    protected static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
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
