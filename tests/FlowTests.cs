/*
 * Covers the flow around the games: the entry cartoon and its skip, loading into the level map,
 * the map's lock rules and character, the end animation with its voices and next scene, native ad
 * timing, and the hint helpers. Tests either load a registered scene or build the shared layout
 * directly. They then advance time in frames and read the engine's printed lines, scene names,
 * PlayerPrefs and transforms. GameOver and Tips set up the shared objects that their tests need.
 */
using System.Linq;
using UnityArmatureComponent = DragonBones.UnityArmatureComponent;
using UnityEngine;
using Xunit;

public class StartAndMapTests : EngineTest
{
    static void MenusAreUp()
    {
        // The tests treat both canvases being present and Cartoon being gone as the menus being
        // up.
        Assert.NotNull(GameObject.Find("GameCanvas"));
        Assert.NotNull(GameObject.Find("TGCanvas"));
        Assert.Null(GameObject.Find("Cartoon"));
    }

    [Fact]
    public void TheCartoonEndsThenTheStartObjectGoesThroughLoadingToTheMap()
    {
        Load("游戏入口");
        // The menus are still absent at 0.9 s and present by 1.1 s.
        Frames(0.9f);
        Assert.Null(GameObject.Find("GameCanvas"));
        Frames(0.2f);
        MenusAreUp();

        Tap(0, -2);
        Assert.Equal("SceneLoading", Engine.SceneName);
        SceneLoadingCtrl loading = (SceneLoadingCtrl)Object.FindObjectOfType(typeof(SceneLoadingCtrl));
        int frames = 0, progress = 0;
        // Each pass reads the private _curProgress before the next frame. The loop ends when the
        // scene changes or after 300 frames, so progress holds the last value seen on the loading
        // scene, which must be 100.
        while (Engine.SceneName == "SceneLoading" && frames++ < 300)
        {
            progress = Field<int>(loading, "_curProgress");
            Engine.Frame();
        }
        Assert.Equal(100, progress);
        Assert.Equal("关卡选择", Engine.SceneName);
        NoExceptions();
    }

    [Fact]
    public void TheSkipButtonBringsUpTheMenusAtOnceAndStopsTheVoices()
    {
        Load("游戏入口");
        // A tap at (1, 1) brings the menus up at once with a button sound, and voice 3 never plays
        // in the following second.
        Tap(1, 1);
        MenusAreUp();
        Assert.True(Printed("sound: 按钮"));
        Frames(1);
        Assert.False(Printed("sound: 3"));
    }

    [Fact]
    public void ASecondVisitToTheEntrySkipsTheCartoonAndKeepsTheFirstVoiceManager()
    {
        Load("游戏入口");
        Engine.Frame();
        VoiceManager first = VoiceManager.Instance;
        Load("游戏入口");
        Engine.Frame();
        MenusAreUp();
        // The second load of the entry keeps the first VoiceManager instead of replacing it.
        Assert.Same(first, VoiceManager.Instance);
        NoExceptions();
    }

    [Fact]
    public void LoadNextSceneCancelsPendingCallbacksAndGoesThroughLoading()
    {
        Load("游戏入口");
        bool called = false;
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1, () => called = true);
        // The callback set for 1 s has still not run after 2.5 s and the move through loading to
        // the map.
        SceneMgr.Instance.LoadNextScene("关卡选择");
        Engine.Frame();
        Assert.Equal("SceneLoading", Engine.SceneName);
        Frames(2.5f);
        Assert.Equal("关卡选择", Engine.SceneName);
        Assert.False(called);
    }

    [Fact]
    public void AFirstVisitToTheMapSavesLevelOne()
    {
        Load("关卡选择");
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("Levelindex"));
        Assert.Equal("Unlock", GameObject.Find("Level1").GetComponent<UnityArmatureComponent>().animation.lastAnimationName);
    }

    [Fact]
    public void TheUnlockedButtonsOpenTheirGamesAndTheOthersDoNothing()
    {
        string[] games = { "食物健康", "刷牙游戏", "色块游戏", "牙医游戏", "牙齿美容" };
        PlayerPrefs.SetInt("Levelindex", 3);
        for (int i = 0; i < 5; i++)
        {
            Load("关卡选择");
            // SceneName is cleared before each tap, so a locked button that does nothing leaves it
            // null.
            SceneMgr.Instance.SceneName = null;
            // Buttons sit at x -6, -3, 0, 3 and 6 on y 2. With Levelindex 3, the first three open
            // their games through SceneLoading and the other two leave the map as it is. Raising
            // Levelindex to 5 opens the fifth.
            Tap(-6 + 3 * i, 2);
            Assert.Equal(i < 3 ? games[i] : null, SceneMgr.Instance.SceneName);
            Assert.Equal(i < 3 ? "SceneLoading" : "关卡选择", Engine.SceneName);
        }
        PlayerPrefs.SetInt("Levelindex", 5);
        Load("关卡选择");
        Tap(6, 2);
        Assert.Equal("牙齿美容", SceneMgr.Instance.SceneName);
    }

    [Fact]
    public void TheMapCharacterGreetsHighAndLaughsLow()
    {
        Load("关卡选择");
        UnityArmatureComponent dabao = GameObject.Find("大宝动画").GetComponent<UnityArmatureComponent>();
        Engine.Frame();
        // Tapping (-6, -1) plays Greet with its voice and returns to Idle 1.1 s later. Tapping
        // lower, at (-6, -3.5), plays Laugh with its sound.
        Tap(-6, -1);
        Assert.Equal("Greet", dabao.animation.lastAnimationName);
        Assert.Equal("sound: 入口_大家好我是大宝", Engine.Lines.Last(l => l.StartsWith("sound")));
        Frames(1.1f);
        Assert.Equal("Idle", dabao.animation.lastAnimationName);
        Tap(-6, -3.5f);
        Assert.Equal("Laugh", dabao.animation.lastAnimationName);
        Assert.Equal("sound: 大宝笑声", Engine.Lines.Last(l => l.StartsWith("sound")));
    }
}

public class EndAnimationTests : EngineTest
{
    static void GameOver(string key)
    {
        // The layout is built with the game-end objects, and one frame runs before the game-over
        // message for the key is dispatched.
        Engine.Build(() => Layout.Shared(gameEnd: true));
        Engine.Frame();
        MessageCenter.DispatchMessage("PLAY_GAMEOVER_ANIM", new MessageEntity(key));
    }

    [Fact]
    public void TheEndAnimationPlaysItsVoicesThenGoesToShotGameOnceAndToTheMapAfter()
    {
        GameOver("刷牙游戏");
        Assert.NotNull(GameObject.Find("GameEnd").transform.Find("GameAnimations"));
        Frames(0.5f);
        // Within 0.5 s, voices 62, 63 and 64 sound in order. The filter keeps only lines starting
        // with "sound: 6".
        Assert.Equal(new[] { "sound: 62", "sound: 63", "sound: 64" }, Engine.Lines.Where(l => l.StartsWith("sound: 6")));
        Frames(2.1f);
        // No scene has been requested at 2.6 s. By 3.1 s ShotGame has been requested and PlayTimes
        // has become 1.
        Assert.Null(SceneMgr.Instance.SceneName);
        Frames(0.5f);
        Assert.Equal("ShotGame", SceneMgr.Instance.SceneName);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayTimes"));

        // ResetAll clears PlayerPrefs, so PlayTimes is saved before it and restored after. With
        // PlayTimes already 1, the next game over goes to 关卡选择 instead of ShotGame.
        int playTimes = PlayerPrefs.GetInt("PlayTimes");
        ResetAll();
        PlayerPrefs.SetInt("PlayTimes", playTimes);
        GameOver("美容游戏");
        Frames(0.2f);
        Assert.True(Printed("sound: 71"));
        Frames(3);
        Assert.Equal("关卡选择", SceneMgr.Instance.SceneName);
        NoExceptions();
    }

    [Fact]
    public void TheSkipButtonLeavesAtOnce()
    {
        PlayerPrefs.SetInt("PlayTimes", 1);
        GameOver("食物健康");
        Frames(0.1f);
        // The skip at (7.5, 4.2) requests the map at once, going through SceneLoading.
        Tap(7.5f, 4.2f);
        Assert.Equal("关卡选择", SceneMgr.Instance.SceneName);
        Assert.Equal("SceneLoading", Engine.SceneName);
    }

    [Fact]
    public void TheAdLoadsThenShowsTwoSecondsLaterAndNotAgainWithin25Seconds()
    {
        CameraAndEvents();
        UI_ShowAd ad = Singleton<UI_ShowAd>.Instance;
        // LoadNShow logs the load immediately and the show between 1.9 s and 2.1 s later.
        ad.LoadNShow();
        Assert.True(Printed("android: LoadMyNativeAd"));
        Frames(1.9f);
        Assert.False(Printed("android: ShowMyNativeAd"));
        Frames(0.2f);
        Assert.True(Printed("android: ShowMyNativeAd"));
        // A second call soon after logs another load but no second show, giving two loads and one
        // show.
        ad.LoadNShow();
        Frames(2.2f);
        Assert.Equal(2, Engine.Lines.Count(l => l == "android: LoadMyNativeAd"));
        Assert.Equal(1, Engine.Lines.Count(l => l == "android: ShowMyNativeAd"));
    }
}

public class HintTests : EngineTest
{
    static Tips_Touch Tips()
    {
        CameraAndEvents();
        return Singleton<Tips_Touch>.Instance;
    }

    static void AssertTurned(Transform t, Vector3 euler)
    {
        // Comparing how both rotations turn one probe vector checks the turn itself. Any Euler
        // triple, or either sign of the quaternion, that gives the same rotation passes.
        Vector3 probe = new Vector3(1, -2, 0.5f);
        Assert.Equal(Quaternion.Euler(euler) * probe, t.rotation * probe);
    }

    [Fact]
    public void ShowTurnsTheHintAsItsSwitchSays()
    {
        Tips_Touch tips = Tips();
        // Each move type is paired with its expected turn and clip. The rotate types use the 提示旋转
        // clip and spRotateArrow, and all the others use spArrow.
        var cases = new (MoveType type, Vector3 euler, string clip)[]
        {
            (MoveType.left, new Vector3(0, 0, -90), "提示移动"), (MoveType.right, new Vector3(0, 0, 90), "提示移动"),
            (MoveType.up, new Vector3(0, 0, 180), "提示移动"), (MoveType.down, Vector3.zero, "提示移动"),
            (MoveType.rotateLeft, new Vector3(0, 180, 0), "提示旋转"), (MoveType.rotateRight, Vector3.zero, "提示旋转"),
            (MoveType.press, Vector3.zero, "提示点击"), (MoveType.LeftUpToRightDown, new Vector3(0, 0, 45), "提示移动"),
            (MoveType.RightUpToLeftDown, new Vector3(0, 0, -45), "提示移动"),
        };
        foreach (var c in cases)
        {
            tips.Show(new Vector2(2, 1), c.type);
            AssertTurned(tips.transform, c.euler);
            Assert.Equal(new Vector3(2, 1, 0), tips.transform.position);
            Assert.True(tips.animationTip.IsPlaying(c.clip), c.type + " plays " + c.clip);
            Sprite sprite = tips.animationTip.GetComponent<SpriteRenderer>().sprite;
            Assert.Same(c.clip == "提示旋转" ? tips.spRotateArrow : tips.spArrow, sprite);
        }
    }

    [Fact]
    public void ClickHintsAreMadeUnderTheirParentsAndClosed()
    {
        Tips_Touch tips = Tips();
        GameObject tooth = Layout.Obj("tooth", null, 3, 0);
        tips.ShowChildObjectClick(tooth, 1.5f);
        Transform holder = tooth.transform.Find("提示");
        // The holder 提示 is made under the tooth, 1.5 above its position at (3, 0).
        Assert.Equal(new Vector3(3, 1.5f, 0), holder.position);
        Assert.True(holder.GetChild(0).GetComponent<Animation>().IsPlaying("提示点击"));

        // The array call names its hints Tip0 and Tip1 in order, and the first lands at (1, 2),
        // one above its point. The two-point call names its hint "one" and places it at the second
        // point, (0, 2).
        tips.ShowClicksOnPos(new[] { new Vector2(1, 1), new Vector2(-1, 1) }, Color.white);
        tips.ShowClicksOnPos(new Vector2(0, 0), new Vector2(0, 2), Color.white, "one");
        Assert.Equal(new Vector3(1, 2, 0), tips.transform.Find("Tip0").position);
        Assert.Equal(new Vector3(0, 2, 0), tips.transform.Find("one").position);
        // Closing "one" removes only that hint. CloseAllClickTips then removes the numbered hints,
        // and each removal is checked after a frame.
        tips.CloseOneTip("one");
        Engine.Frame();
        Assert.Null(tips.transform.Find("one"));
        Assert.NotNull(tips.transform.Find("Tip1"));
        tips.CloseAllClickTips();
        Engine.Frame();
        Assert.Null(tips.transform.Find("Tip0"));
        Assert.Null(tips.transform.Find("Tip1"));
    }

    [Fact]
    public void FingerTipsShowsItsFingerAboveThePointAndHidesIt()
    {
        Engine.Build(() => Layout.Shared(fingerTips: true));
        Finger_Tips finger = Finger_Tips.Instance;
        // The finger appears 1.5 above the point, at (1, 2.5), with the click animation looping.
        // CloseFinger deactivates it.
        finger.ShowFinger(new Vector3(1, 1, 0), 1.5f, true);
        Assert.True(finger.objFinger.activeInHierarchy);
        Assert.Equal(new Vector3(1, 2.5f, 0), finger.objFinger.transform.position);
        Animation hint = finger.objFinger.GetComponent<Animation>();
        Assert.True(hint.IsPlaying("提示点击"));
        Assert.Equal(WrapMode.Loop, hint.wrapMode);
        finger.CloseFinger();
        Assert.False(finger.objFinger.activeInHierarchy);
    }

    [Fact]
    public void TheTestScriptShowsALeftHintAtTheOrigin()
    {
        Tips_Touch tips = Tips();
        Test test = Layout.Obj("Test").AddComponent<Test>();
        test.pp = new[] { Layout.Obj("p", null, 4, 4) };
        // After one frame, the Test script has shown a left hint at the origin rather than at its
        // pp object's (4, 4).
        Engine.Frame();
        Assert.Equal(Vector3.zero, tips.transform.position);
        AssertTurned(tips.transform, new Vector3(0, 0, -90));
        Assert.True(tips.animationTip.IsPlaying("提示移动"));
    }
}
