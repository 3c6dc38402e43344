/*
 * Drives the 牙齿美容 scene through the EngineTest helpers and Engine's press, move and release calls,
 * then asserts on printed lines, objects found by name, armature animation names and positions.
 * UpToTheBraces is the shared lead-in: it drags three teeth, then holds and sweeps the pointer and
 * expects 修复完成 to be printed. TurnTheGear follows it, and ResetAll runs before each replay of the
 * lead-in.
 */
using DragonBones;
using UnityEngine;
using Xunit;

public class BeautyTests : EngineTest
{
    static UnityArmatureComponent Jaw(string name) { return GameObject.Find(name).GetComponent<UnityArmatureComponent>(); }

    static void UpToTheBraces()
    {
        Load("牙齿美容");
        Frames(2.2f);
        // The drags start at y 0, -1.5 and -3 and end at x -1, 0 and 1 at y 1.
        for (int i = 0; i < 3; i++) Drag(new Vector3(-7, -1.5f * i, 0), new Vector3(i - 1, 1, 0));
        Assert.True(Printed("3"));
        Frames(2.2f);
        Engine.Press(4, -3.31f);
        for (int i = 0; i < 3; i++)
        {
            Engine.Move(i - 1, 1.15f);
            Frames(1.1f);
        }
        Engine.Release();
        Assert.True(Printed("修复完成"));
        Frames(2.2f);
    }

    static void TurnTheGear(int frames)
    {
        // Presses one unit to the right of the (5, 1) passed to Circle.
        Engine.Press(6, 1);
        Circle(5, 1, 30, frames);
        Engine.Release();
    }

    [Fact]
    public void ThePlayThroughEndsWithTheGear()
    {
        UpToTheBraces();
        Drag(new Vector3(-7, 0, 0), new Vector3(0, 0.5f, 0));
        Assert.True(Printed("带上牙套"));
        Frames(0.1f);
        TurnTheGear(70);
        Assert.True(Printed("牙齿矫正成功"));
        Assert.False(LevelManager.Levebool);
        Frames(2.1f);
        EndAnimationShown("71");
    }

    [Fact]
    public void EachBraceDrivesItsOwnPairOfArmatures()
    {
        string[] upper = { "TeethStrawberryBefore", "TeethSunBefore", "TeethStrawberryBefore" };
        string[] lower = { "TeethStrawberryBefore", "TeethStrawberryBefore", "TeethStarBefore" };
        for (int k = 0; k < 3; k++)
        {
            ResetAll();
            UpToTheBraces();
            Drag(new Vector3(-7, -1.5f * k, 0), new Vector3(0, 0.5f, 0));
            for (int j = 1; j <= 3; j++)
            {
                // Only the pair numbered k + 1 should exist, so k = 1 keeps 上牙2 and 下牙2.
                Assert.Equal(j == k + 1, GameObject.Find("上牙" + j) != null);
                Assert.Equal(j == k + 1, GameObject.Find("下牙" + j) != null);
            }
            Assert.Equal(upper[k], Jaw("上牙" + (k + 1)).animation.lastAnimationName);
            Assert.Equal(lower[k], Jaw("下牙" + (k + 1)).animation.lastAnimationName);
            Frames(0.1f);
            TurnTheGear(10);
            Assert.Equal("Rotate", Jaw("上牙" + (k + 1)).animation.lastAnimationName);
            Assert.Equal("Rotate", Jaw("下牙" + (k + 1)).animation.lastAnimationName);
            NoExceptions();
        }
    }

    [Fact]
    public void AToothDroppedAwayFromItsGapSlidesBackToTheTray()
    {
        Load("牙齿美容");
        Frames(2.2f);
        Drag(new Vector3(-7, -1.5f, 0), new Vector3(3, -3, 0));
        Frames(0.4f);
        // Dropped at (3, -3), the tooth is back at its start 0.4 later.
        Assert.Equal(new Vector3(-7, -1.5f, 0), At("烂牙2"));
        Assert.False(Printed("拼上烂牙"));
    }
}
