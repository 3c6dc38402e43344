/*
 * Plays level 1 of the colour-block game by tapping under blocks whose first child carries the
 * player's tag. It checks the score, the win and fail panels, the row's speed message, the return
 * button and lane snapping. TopGroup scans level 1's first row child, skipping child 0 and any
 * child without a BoxCollider2D, and returns the blocks at the highest y. When no blocks are left
 * it returns an empty list. Start loads the scene and runs one frame before any tap.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ColorBlockTests : EngineTest
{
    static GameObject Player() { return GameObject.Find("玩家"); }

    /// <summary>The blocks of the highest group still standing in level 1's row.</summary>
    static List<Transform> TopGroup()
    {
        Transform row = GameObject.Find("关卡1").transform.GetChild(0);
        List<Transform> blocks = new List<Transform>();
        for (int i = 1; i < row.childCount; i++)
            if (row.GetChild(i).GetComponent<BoxCollider2D>() != null) blocks.Add(row.GetChild(i));
        float top = blocks.Count == 0 ? 0 : blocks.Max(b => b.position.y);
        return blocks.Where(b => b.position.y == top).ToList();
    }

    static void Start()
    {
        Load("色块游戏");
        Engine.Frame();
    }

    [Fact]
    public void MatchingColoursClearTheGroupsAndVictoryWinsTheLevel()
    {
        Start();
        // Makes at most four taps. Each picks the first top block matching the player's current
        // tag and waits 1.5 s, and the loop stops early once no group stands. The score then reads
        // 2.
        for (int tries = 0; tries < 4 && TopGroup().Count > 0; tries++)
        {
            string colour = Player().tag;
            Tap(TopGroup().First(b => b.GetChild(0).tag == colour).position.x, 0);
            Frames(1.5f);
        }
        Assert.Equal("2", GameObject.Find("分数").GetComponent<Text>().text);
        Frames(2);
        Assert.True(Printed("消灭敌人"));
        Assert.NotNull(GameObject.Find("WinPanel"));
        Tap(0, -2);
        Assert.Equal(4, PlayerPrefs.GetInt("Levelindex"));
        EndAnimationShown("65");
    }

    [Fact]
    public void AWrongColourLosesAndAgainRebuildsTheRow()
    {
        Start();
        // left is taken from the first load, before the second Start reloads the scene. The last
        // assertion reads its private tweener field through reflection.
        ColorBlockTargetNumbers left = GameObject.Find("色块行").GetComponent<ColorBlockTargetNumbers>();
        Start();
        string colour = Player().tag;
        Tap(TopGroup().First(b => b.GetChild(0).tag != colour).position.x, 0);
        Frames(5);
        Assert.Null(Player());
        Assert.NotNull(GameObject.Find("FailPanel"));
        Assert.True(Printed("失败"));
        // After speed 0.5 is sent, the row climbs between 0.09 and 0.11 in the next second.
        MessageCenter.DispatchMessage("OnSetSpeedTarNum", new MessageEntity(null, 0.5f));
        float y = At("色块行").y;
        Frames(1);
        Assert.InRange(At("色块行").y - y, 0.09f, 0.11f);
        Tap(0, -2);
        Assert.Null(GameObject.Find("FailPanel"));
        Frames(1.8f);
        Assert.Equal(new Vector3(0, 2, 0), At("玩家"));
        Frames(0.3f);
        Assert.InRange(At("色块行").y, 0, 0.5f);
        Assert.Equal(5, TopGroup().Count);
        Assert.Null(Field<DG.Tweening.Tweener>(left, "tweener"));
    }

    [Fact]
    public void AReturnButtonGoesToTheLevelMap()
    {
        Start();
        Tap(-8, 4.5f);
        Assert.Equal("关卡选择", SceneMgr.Instance.SceneName);
    }

    [Fact]
    public void APressMovesThePlayerToTheNearerLaneAndAMidwayPressLeavesItAtThePointer()
    {
        Start();
        // A tap at x 0.9 brings the player to x 1.5, while a tap at x 2.25 leaves it at 2.25.
        Tap(0.9f, 0);
        Frames(0.4f);
        Assert.Equal(1.5f, At("玩家").x, 3);
        Tap(2.25f, 0);
        Frames(0.4f);
        Assert.Equal(2.25f, At("玩家").x, 3);
    }
}
