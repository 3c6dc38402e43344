/*
 * Drives the toothbrushing scene with the engine's simulated pointer and clock. It checks what the
 * scene prints, which objects exist and where they are, and the saved level. Squeeze holds the
 * pointer at (0, -1) for a given time. OpenTheMouth loads the scene, squeezes for 2 seconds and
 * taps OK at (7, -3), so the later tests start with the mouth open.
 */
using DragonBones;
using UnityEngine;
using Xunit;

public class BrushTests : EngineTest
{
    /// <summary>
    /// Reads the last animation played on the 口腔 armature, so tests can tell which mouth state is
    /// showing.
    /// </summary>
    static string Mouth() { return GameObject.Find("口腔").GetComponent<UnityArmatureComponent>().animation.lastAnimationName; }

    static void Squeeze(float seconds)
    {
        Engine.Press(0, -1);
        Frames(seconds);
        Engine.Release();
    }

    static void OpenTheMouth()
    {
        Load("刷牙游戏");
        Frames(3.6f);
        Squeeze(2);
        Frames(0.6f);
        Tap(7, -3);
        Frames(2.2f);
    }

    [Fact]
    public void TooLittlePasteLeavesOKOutOfViewAndEnoughBringsItIn()
    {
        Load("刷牙游戏");
        Frames(3.6f);
        // Paste is squeezed in two 1-second presses. After the first, OK stays at x 12 and 挤牙膏过少
        // is printed. The second brings the total to the same 2 seconds that OpenTheMouth uses,
        // and OK moves to x 7.
        Squeeze(1);
        Frames(0.6f);
        Assert.Equal(12, At("OK").x, 3);
        Assert.True(Printed("挤牙膏过少"));
        Squeeze(1);
        Frames(0.6f);
        Assert.Equal(7, At("OK").x, 3);
        Assert.True(Printed("挤牙膏完成"));
    }

    [Fact]
    public void ThePlayThroughEndsWithTheRinse()
    {
        OpenTheMouth();
        Assert.Null(GameObject.Find("挤牙膏"));
        Assert.Equal("Open", Mouth());
        Assert.True(Printed("sound: 挤出来的牙膏大概像花生米一样大就可以了"));

        Drag(new Vector3(-6, -3, 0), new Vector3(1, 0, 0));
        Frames(0.6f);
        Assert.Null(GameObject.Find("菜渣"));
        Assert.Equal(At("垃圾桶"), At("镊子"));
        Frames(4.6f);
        Assert.Null(GameObject.Find("镊子"));
        Assert.NotNull(GameObject.Find("进度条"));

        // Six taps at (3, 3) are enough to print 刷牙完成, and the progress bar is gone a tenth of a
        // second later.
        for (int i = 0; i < 6; i++) Tap(3, 3);
        Assert.True(Printed("刷牙完成"));
        Frames(0.1f);
        Assert.Null(GameObject.Find("进度条"));
        Frames(1.6f);
        Assert.NotNull(GameObject.Find("漱口杯"));
        Assert.Null(GameObject.Find("牙刷"));

        Drag(new Vector3(-6, -3, 0), new Vector3(0, 0, 0));
        Assert.Null(GameObject.Find("漱口杯"));
        Assert.Equal("WashMouth", Mouth());
        Frames(1.1f);
        Assert.Equal(3, PlayerPrefs.GetInt("Levelindex"));
        Assert.True(Printed("sound: 太棒了牙齿刷得白花花的"));
        Frames(3.1f);
        EndAnimationShown("62");
    }

    [Fact]
    public void TheManagerGoneLeavesTheOtherListeners()
    {
        Load("刷牙游戏");
        // With 管理 destroyed, the game-over message still brings up the end animation, so the
        // listeners that remain handle it.
        Object.Destroy(GameObject.Find("管理"));
        Engine.Frame();
        MessageCenter.DispatchMessage("PLAY_GAMEOVER_ANIM", new MessageEntity("刷牙游戏"));
        EndAnimationShown("62");
    }

    [Fact]
    public void TheTweezersReleasedAwayFromTheFoodBitGoBack()
    {
        OpenTheMouth();
        // When released at (-3, 3), away from 菜渣, the tweezers go back to their start at (-6, -3)
        // and the bit stays in place.
        Drag(new Vector3(-6, -3, 0), new Vector3(-3, 3, 0));
        Frames(0.6f);
        Assert.Equal(new Vector3(-6, -3, 0), At("镊子"));
        Assert.NotNull(GameObject.Find("菜渣"));
    }
}
