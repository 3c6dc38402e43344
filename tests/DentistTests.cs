/*
 * Plays the dentist game from the resting point Rest through a series of drags, holds and pulls,
 * checking the numbered lines it prints at each stage. UpToTheTray brings a fresh scene up to the
 * tray stage, with 10 printed, and both tests start from there.
 */
using UnityEngine;
using Xunit;

public class DentistTests : EngineTest
{
    static readonly Vector3 Rest = new Vector3(5.5f, -2.5f, 0);

    /// <summary>
    /// Drags from the given point to (x, -1.4), wiggles half a unit left and then right at y -1.7,
    /// pulls up to y 2.3, and waits 2.1 s.
    /// </summary>
    static void Pull(float x, Vector3 from)
    {
        Drag(from, new Vector3(x, -1.4f, 0));
        Drag(new Vector3(x, -1.7f, 0), new Vector3(x - 0.5f, -1.7f, 0));
        Drag(new Vector3(x, -1.7f, 0), new Vector3(x + 0.5f, -1.7f, 0));
        Drag(new Vector3(x, -1.7f, 0), new Vector3(x, 2.3f, 0));
        Frames(2.1f);
    }

    static void UpToTheTray()
    {
        Load("牙医游戏");
        Frames(2.2f);
        Drag(Rest, new Vector3(1.5f, 1, 0), 2.1f);
        Frames(0.6f);
        Drag(Rest, new Vector3(-1.5f, 1, 0), 2.1f);
        Frames(3.2f);
        Drag(Rest, new Vector3(3.3f, 2.26f, 0), 2.2f);
        Frames(0.6f);
        Drag(Rest, new Vector3(-0.4f, 2.9f, 0), 2.2f);
        Assert.True(Printed("4"));
        Frames(3.2f);
        // The pointer stays pressed while it moves to (1.5, 1) and then (-1.5, 1), holding 2.1 s
        // at each, before a single release.
        Engine.Press(Rest.x, Rest.y);
        Engine.Move(1.5f, 1);
        Frames(2.1f);
        Engine.Move(-1.5f, 1);
        Frames(2.1f);
        Engine.Release();
        Assert.True(Printed("8"));
        Frames(3.2f);
        Pull(3, Rest);
        Pull(-3, new Vector3(0.1f, -0.2f, 0));
        Assert.True(Printed("10"));
        Frames(3.6f);
    }

    [Fact]
    public void ThePlayThroughEndsWithTheGear()
    {
        UpToTheTray();
        Drag(new Vector3(-7.4f, 1, 0), new Vector3(-3, -0.8f, 0));
        Drag(new Vector3(-7.4f, -1, 0), new Vector3(3, -0.8f, 0));
        Assert.True(Printed("12"));
        Frames(0.6f);
        Engine.Press(6.5f, 2);
        // The press at (6.5, 2) is the angle-0 point of a radius-1 circle round (5.5, 2). Steps of
        // -20° turn it clockwise for up to 120 frames, 2400° in all, stopping once 14 is printed.
        Circle(5.5f, 2, -20, 120, () => Printed("14"));
        Engine.Release();
        Assert.True(Printed("14"));
        Assert.Equal(5, PlayerPrefs.GetInt("Levelindex"));
        Frames(2.1f);
        EndAnimationShown("68");
    }

    [Fact]
    public void AGoodToothDroppedAwayFromItsGapGoesBackToTheTray()
    {
        UpToTheTray();
        // The tooth is dropped at (0, 3), away from its gap, so it returns to (-7.4, 1) and 11 is
        // never printed.
        Drag(new Vector3(-7.4f, 1, 0), new Vector3(0, 3, 0));
        Frames(0.6f);
        Assert.Equal(new Vector3(-7.4f, 1, 0), At("好牙齿1"));
        Assert.False(Printed("11"));
    }
}
