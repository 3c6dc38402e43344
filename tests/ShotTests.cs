/*
 * Plays ShotGame by pressing, dragging and releasing near the ball, then checks the aim dots under
 * PointContainer, the ball's fate and the order of messages. Listen records five message names in
 * sent, adding the key when there is one. Start registers after loading and one frame, so messages
 * sent during load are not recorded. xUnit creates a new class instance per test, so sent starts
 * empty each time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShotTests : EngineTest
{
    readonly List<string> sent = new List<string>();

    void Listen()
    {
        foreach (string m in new[] { "PlayerAnim", "GetLetter", "Score", "CleanShot", "NextBall" })
        {
            // A local copy keeps each lambda bound to its own message name.
            string name = m;
            MessageCenter.AddMsgListener(name, e => sent.Add(name + (e == null || e.Key == null ? "" : " " + e.Key)));
        }
    }

    static int Dots() { return GameObject.Find("PointContainer").transform.childCount; }

    void Start()
    {
        Load("ShotGame");
        Engine.Frame();
        Listen();
    }

    [Fact]
    public void AThrowShowsTheDotsThenTakesTheLetterScoresCleanAndIsGoneAfterTheGround()
    {
        Start();
        // The press draws dots, and a 0.02 drag moves the second dot, so the dots follow the aim.
        // Release clears them.
        Engine.Press(-2.536f, -1);
        Assert.True(Dots() > 0);
        Vector3 dot = GameObject.Find("PointContainer").transform.GetChild(1).position;
        Engine.Move(-2.536f, -1.02f, 0.02f);
        Assert.NotEqual(dot, GameObject.Find("PointContainer").transform.GetChild(1).position);
        Engine.Move(-2.536f, -1, 0.02f);
        Engine.Release();
        Engine.Frame();
        Assert.Equal(0, Dots());
        Frames(1.5f);
        // Expected order is Ready, Shot, CleanShot, the letter A, then Score. The letter object A
        // is gone and 道具 exists.
        Assert.Equal(new[] { "PlayerAnim Ready", "PlayerAnim Shot", "CleanShot", "GetLetter A", "Score" }, sent);
        Assert.Null(GameObject.Find("A"));
        Assert.NotNull(GameObject.Find("道具"));
        Frames(0.5f);
        Assert.Equal("NextBall", sent.Last());
        Assert.True(Printed("sound: 中枪"));
        // After NextBall the ball is on layer 8, and it is destroyed within a further 2.5 s.
        Assert.Equal(8, GameObject.Find("Ball").layer);
        Frames(2.5f);
        Assert.Null(GameObject.Find("Ball"));
        NoExceptions();
    }

    [Fact]
    public void AWeakReleaseDoesNotThrowAndLetsThePlayerTryAgain()
    {
        Start();
        // Releasing at (-5, -2) gives Ready then Idle, and the ball stays at (-6, -3). A normal
        // press afterwards still shoots.
        Tap(-5, -2);
        Frames(0.5f);
        Assert.Equal(new[] { "PlayerAnim Ready", "PlayerAnim Idle" }, sent);
        Assert.Equal(new Vector3(-6, -3, 0), At("Ball"));
        Tap(-2.536f, -1);
        Assert.Equal("PlayerAnim Shot", sent.Last());
    }

    [Fact]
    public void APressOverTheUIOrWhileFrozenDoesNothing()
    {
        Start();
        // A tap at (7.5, 4.2) sends nothing and draws no dots. FinishCurLevel blocks the ball
        // press until WVContinueBasketball.
        Tap(7.5f, 4.2f);
        Assert.Empty(sent);
        Assert.Equal(0, Dots());
        MessageCenter.DispatchMessage("FinishCurLevel", null);
        Tap(-2.536f, -1);
        Assert.Empty(sent);
        MessageCenter.DispatchMessage("WVContinueBasketball", null);
        Tap(-2.536f, -1);
        Assert.Equal("PlayerAnim Shot", sent.Last());
    }

    [Fact]
    public void AutoMoveArcsTheBallToItsTargetThenHandsItToGravity()
    {
        Start();
        GameObject target = Layout.Obj("目标", null, 0, -2);
        GameObject ball = GameObject.Find("Ball");
        ball.GetComponent<AutoBall>().AutoMove(target);
        // Gravity stays 0 during the arc. At 0.66 s the ball is at x = 0 and y ≈ -3 with gravity
        // 1, and it keeps falling below -3.1 afterwards.
        Frames(0.32f);
        Assert.Equal(0, At("Ball").y, 1);
        Assert.Equal(0, ball.GetComponent<Rigidbody2D>().gravityScale);
        Frames(0.34f);
        Assert.Equal(0, At("Ball").x, 2);
        Assert.Equal(-3, At("Ball").y, 1);
        Assert.Equal(1, ball.GetComponent<Rigidbody2D>().gravityScale);
        Frames(0.2f);
        Assert.True(At("Ball").y < -3.1f);
    }
}
