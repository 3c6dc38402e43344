/*
 * Plays the food-health game. Dragging three foods to Mouth starts the tooth pain and then the
 * menu. The hot level then sprays three fires, and the cold level finds two objects and fills a
 * nine-piece jigsaw. The helpers run in order: FeedThree, a 1.5 s wait, then Hot, Cold or parts of
 * them. TakeExtinguisher and FindQuiltAndSun stop at the state a test needs, and TakeExtinguisher
 * leaves the pointer pressed.
 */
using UnityEngine;
using Xunit;

public class FoodTests : EngineTest
{
    static readonly Vector3 Mouth = new Vector3(3, 0, 0);

    static void FeedThree()
    {
        Load("食物健康");
        Engine.Frame();
        foreach (string food in new[] { "苹果", "可乐", "蛋糕" })
        {
            Drag(At(food), Mouth);
            Frames(1.1f);
        }
        Frames(1.2f);
    }

    /// <summary>The hot button, then the pointer holds the extinguisher.</summary>
    static void TakeExtinguisher()
    {
        Tap(-5, 1);
        Frames(1.2f);
        Vector3 extinguisher = At("灭火器");
        // The press is left held, so the caller moves the extinguisher and releases it.
        Engine.Press(extinguisher.x, extinguisher.y);
    }

    static void Hot()
    {
        TakeExtinguisher();
        for (int i = 0; i < 3; i++)
        {
            // The spray moves to x -2, 0 and 2 at y 0.5 for five seconds each, and 中枪 sounds three
            // times.
            Engine.Move(-2 + 2 * i, 0.5f);
            Frames(5);
        }
        Engine.Release();
        Frames(2);
    }

    /// <summary>The cold button, then the lens finds the quilt and the sun.</summary>
    static void FindQuiltAndSun()
    {
        Tap(-5, -1);
        Frames(1.2f);
        foreach (string find in new[] { "被子", "太阳光" })
        {
            Drag(At("放大镜"), At(find));
            // Each find drags the lens onto the object and then taps it there.
            Tap(At(find).x, At(find).y);
        }
    }

    static void Cold()
    {
        FindQuiltAndSun();
        Frames(2.1f);
        for (int batch = 0; batch < 3; batch++)
        {
            Frames(1.3f);
            for (int n = 1; n <= 9; n++)
            {
                GameObject piece = GameObject.Find(n.ToString());
                // Pieces with x below -6 are taken as still waiting and are dragged to
                // FoodScene.PiecePlace(n). Three rounds, each starting after 1.3 s, pick up pieces
                // that appear later.
                if (piece != null && piece.transform.position.x < -6) Drag(piece.transform.position, FoodScene.PiecePlace(n));
            }
            Frames(0.6f);
        }
        Frames(3.2f);
    }

    [Fact]
    public void ThreeFoodsBringToothPainThenTheIntroThenTheMenu()
    {
        FeedThree();
        Assert.Null(GameObject.Find("喂食"));
        Assert.True(Printed("开始牙疼"));
        Assert.Null(GameObject.Find("Level"));
        Frames(1.5f);
        Assert.True(Printed("sound: 糟糕吃太多甜食，牙齿不舒服"));
        Assert.NotNull(GameObject.Find("Level"));
        Assert.Equal(-5, At("热食品").x, 3);
        NoExceptions();
    }

    [Fact]
    public void TheHotAndColdLevelsEndTheGame()
    {
        FeedThree();
        Frames(1.5f);
        Hot();
        Assert.Equal(3, Engine.Lines.FindAll(l => l == "sound: 中枪").Count);
        Assert.True(Printed("灭火完成"));
        Assert.NotNull(GameObject.Find("Level"));
        Cold();
        Assert.True(Printed("完成被子拼图"));
        Assert.True(Printed("拼图完成"));
        Frames(2.2f);
        Assert.Equal(2, PlayerPrefs.GetInt("Levelindex"));
        EndAnimationShown("59");
    }

    [Fact]
    public void AFireFadesOnlyWhileTheSprayIsOnIt()
    {
        FeedThree();
        Frames(1.5f);
        TakeExtinguisher();
        Engine.Move(-2, 0.5f);
        // Half a second of spray lowers the fire's start alpha below 1. After release, the alpha
        // stays the same for 3 s and the fire stays active.
        Frames(0.5f);
        Engine.Release();
        GameObject fire = GameObject.Find("火1");
        float alpha = fire.GetComponent<ParticleSystem>().startColor.a;
        Assert.True(alpha < 1);
        Frames(3);
        Assert.Equal(alpha, fire.GetComponent<ParticleSystem>().startColor.a);
        Assert.True(fire.activeSelf);
    }

    [Fact]
    public void AFoodDroppedAwayFromTheMouthGoesBackUneaten()
    {
        Load("食物健康");
        Engine.Frame();
        Vector3 start = At("苹果");
        // Dropped at (0, 2), away from the mouth, the apple returns to its start and 吃到食物 is never
        // printed.
        Drag(start, new Vector3(0, 2, 0));
        Frames(0.6f);
        Assert.Equal(start, At("苹果"));
        Assert.False(Printed("吃到食物"));
    }

    [Fact]
    public void AJigsawPieceDroppedFarAwayGoesBackToItsTraySlot()
    {
        FeedThree();
        Frames(1.5f);
        FindQuiltAndSun();
        Frames(3.4f);
        for (int n = 1; n <= 9; n++)
        {
            GameObject piece = GameObject.Find(n.ToString());
            if (piece == null) continue;
            Vector3 slot = piece.transform.position;
            Drag(slot, new Vector3(5, -4, 0));
            Frames(0.6f);
            Assert.Equal(slot, piece.transform.position);
            // Only the first piece found is checked, and the test fails if none of 1 to 9 exists.
            return;
        }
        Assert.Fail("no piece was dealt");
    }
}
