/*
 * Tests draggable and touch-driven components on objects built by hand instead of a loaded scene.
 * Each test calls CameraAndEvents, creates colliders with Box, makes the moving ones kinematic,
 * feeds presses, moves and releases through Engine, and advances time with Frames. Results come
 * from positions, parents, active flags, SceneMgr and messages caught by MessageCenter listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Overrides TouchUpOnHit without calling the base, so a hit only increments hits. It also exposes
/// whether state is idle.
/// </summary>
public class RecordingItem : Common_Item
{
    public int hits;
    public bool idle { get { return state == State.idle; } }
    public override void TouchUpOnHit() { hits++; }
}

public class PointerPhysicsTests : EngineTest
{
    RecordingItem Item()
    {
        // The item is its own touch object and uses hit tag Target, which the target box in the
        // second test carries.
        CameraAndEvents();
        RecordingItem item = Box<RecordingItem>("Item", 0, 0);
        item.objTouch = item.gameObject;
        item.mask = 1;
        item.hitTag = "Target";
        Kinematic(item);
        return item;
    }

    [Fact]
    public void CommonItemFollowsThePressAndGoesBackWhenReleasedOverNothing()
    {
        RecordingItem item = Item();
        Engine.Press(0.2f, 0.1f);
        Engine.Move(3, 2.1f);
        // Before Idle() a drag does not move the item; it starts following only after Idle().
        Assert.Equal(new Vector3(0, 0, 0), item.transform.position);
        Engine.Release();

        item.Idle();
        Engine.Press(0.2f, 0.1f);
        Engine.Move(3, 2.1f);
        // The grab offset is kept: pressed at (0.2, 0.1) and moved to (3, 2.1), the item moves by
        // (2.8, 2).
        Assert.Equal(new Vector3(2.8f, 2, 0), item.transform.position);
        Engine.Release();
        // Released over nothing, the item is not idle yet. Within 0.5 s it is back at the origin
        // and idle, and hits stays 0.
        Assert.False(item.idle);
        Frames(0.5f);
        Assert.Equal(new Vector3(0, 0, 0), item.transform.position);
        Assert.True(item.idle);
        Assert.Equal(0, item.hits);
    }

    [Fact]
    public void CommonItemReleasedOverItsTargetRunsTouchUpOnHit()
    {
        RecordingItem item = Item();
        Box<Transform>("Target", 4, 0, true).tag = "Target";
        item.Idle();
        Engine.Press(0, 0);
        // Released at (4, 0.3) over the Target box at (4, 0), which gives exactly one hit.
        Engine.Move(4, 0.3f);
        Engine.Release();
        Assert.Equal(1, item.hits);
        NoExceptions();
    }

    [Fact]
    public void MoveItemBaseSnapsOnFourMatchingPointsStillOverlappedElseGoesBack()
    {
        CameraAndEvents();
        int finished = 0;
        MessageCenter.AddMsgListener("FINISH_ONE_ITEM", e => finished++);
        Transform slot = new GameObject("Slot").transform;
        slot.position = new Vector3(-3, 3, 0);
        MoveItemBase piece = Box<MoveItemBase>("Piece_A", 0, 0);
        piece.gameObject.AddComponent<SpriteRenderer>();
        piece.ItemPos = slot;
        Kinematic(piece);
        // Four Point_A markers surround (5, 0) within 0.2 and a fifth sits at x = 5.9. Point_B
        // does not share the piece's _A suffix.
        foreach (Vector2 p in new[] { new Vector2(4.8f, 0.2f), new Vector2(5.2f, 0.2f), new Vector2(4.8f, -0.2f), new Vector2(5.2f, -0.2f), new Vector2(5.9f, 0) })
            Box<Transform>("Point_A", p.x, p.y, true).tag = "Point";
        Box<Transform>("Point_B", 2, 3, true).tag = "Point";
        Engine.Frame();

        // A drop on Point_B sends the piece back to the origin and sends no FINISH_ONE_ITEM.
        Engine.Press(0, 0);
        Engine.Move(2, 3);
        Engine.Release();
        Frames(0.6f);
        Assert.Equal(new Vector3(0, 0, 0), piece.transform.position);
        Assert.Equal(0, finished);

        Engine.Press(0, 0);
        // Moving to (5, 0) and then back to (4.8, 0) checks the overlaps at the release point. The
        // piece then takes slot as parent and position, and one finish message is sent.
        Engine.Move(5, 0);
        Engine.Move(4.8f, 0);
        Engine.Release();
        Frames(0.6f);
        Assert.Same(slot, piece.transform.parent);
        Assert.Equal(slot.position, piece.transform.position);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void HandlerColliderHidesStainsThenFadesInAndFinishesOnce()
    {
        CameraAndEvents();
        List<string> steps = new List<string>();
        MessageCenter.AddMsgListener("FINISH_STEP", e => steps.Add(e.Key));
        SpriteRenderer overlay = new GameObject("overlay").AddComponent<SpriteRenderer>();
        HandlerCollider brush = Box<HandlerCollider>("brush", -4, 0);
        brush.sr = overlay;
        brush.stainCount = 2;
        Kinematic(brush);
        GameObject[] stains = { Box<Transform>("stain1", 0, 0, true).gameObject, Box<Transform>("stain2", 3, 0, true).gameObject };
        foreach (GameObject s in stains) s.tag = "Stain";
        Engine.Frame();
        // The overlay starts fully transparent.
        Assert.Equal(0, overlay.material.color.a);

        // Forty steps of 0.2 move the brush 8 units, from -4 to 4, across both stains at 0 and 3.
        for (int i = 0; i < 40; i++)
        {
            brush.transform.position += new Vector3(0.2f, 0, 0);
            Engine.Frame();
        }
        Assert.False(stains[0].activeSelf);
        Assert.False(stains[1].activeSelf);
        // No FINISH_STEP yet when the stains hide. After 2 s the overlay is inactive and
        // Lv3TuNiuYou arrives once.
        Assert.Empty(steps);
        Frames(2);
        Assert.False(overlay.gameObject.activeSelf);
        Assert.Equal(new[] { "Lv3TuNiuYou" }, steps);
        NoExceptions();
    }

    [Fact]
    public void StartButtonAsksForTheLevelMapOnlyAfterCreateRoleAndNotUnderUI()
    {
        CameraAndEvents();
        StartButton start = Box<StartButton>("StartButton", 0, 0);
        // A press before CreateRole loads nothing.
        Engine.Press(0, 0);
        Engine.Release();
        Assert.Null(SceneMgr.Instance.SceneName);

        start.CreateRole();
        // A 2×2 Image panel over the press point also blocks the press. Deactivating it lets the
        // press load 关卡选择 with 点击音效3.
        GameObject panel = new GameObject("Panel", typeof(RectTransform));
        ((RectTransform)panel.transform).sizeDelta = new Vector2(2, 2);
        panel.AddComponent<Image>();
        Engine.Press(0, 0);
        Engine.Release();
        Assert.Null(SceneMgr.Instance.SceneName);

        panel.SetActive(false);
        Engine.Press(0, 0);
        Engine.Release();
        Assert.Equal("关卡选择", SceneMgr.Instance.SceneName);
        Assert.True(Printed("sound: 点击音效3"));
    }

    [Fact]
    public void Test1SendsClickWithItsNameAndClosesOnItsTarget()
    {
        CameraAndEvents();
        string clicked = null;
        MessageCenter.AddMsgListener("Click", e => clicked = e.Key + " " + e.Value[0]);
        Test1 mover = Box<Test1>("Mover", 0, 0);
        Kinematic(mover);
        mover.targct = new GameObject("Target");
        mover.targct.transform.position = new Vector3(5, 0, 0);
        Engine.Press(0, 0);
        Engine.Release();
        // The Click message carries key test1 and the mover's name as its first value.
        Assert.Equal("test1 Mover", clicked);

        float last = Vector3.Distance(mover.transform.position, mover.targct.transform.position);
        // Over five 0.1 s steps the distance to the target must shrink strictly each time.
        for (int i = 0; i < 5; i++)
        {
            Frames(0.1f);
            float now = Vector3.Distance(mover.transform.position, mover.targct.transform.position);
            Assert.True(now < last, now + " is not nearer than " + last);
            last = now;
        }
        NoExceptions();
    }
}
