/*
 * Drives the ninja mini-game scene with taps and elapsed frames, then checks which named objects
 * exist, what text they show, what was printed and what PlayerPrefs hold. Start loads the scene
 * and runs one frame so its objects exist before any lookup. UI and Text search the current scene
 * each time they are called. The long test moves from the tutorial to the first level, the win
 * panel and an unlock, and each step relies on the timings before it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NinjaTests : EngineTest
{
    /// <summary>
    /// Returns null when no NinjaUI is active, so call it only after Start.
    /// </summary>
    static NinjaUI UI() { return (NinjaUI)Object.FindObjectOfType(typeof(NinjaUI)); }

    /// <summary>
    /// Throws if no object has this name or the object has no Text component.
    /// </summary>
    static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    static void Start()
    {
        Load("忍者小游戏");
        Engine.Frame();
    }

    [Fact]
    public void TheTutorialThenTheFirstLevelWinsAndUnlocksLevelFour()
    {
        Start();
        // The tap at x = -6 opens a level whose tips include 提示3, while the tap at -3 in the next
        // test opens one without it.
        Tap(-6, 0);
        Frames(0.6f);
        Assert.Null(GameObject.Find("关卡面板"));
        Assert.Equal("往指定方向滑动进行跳跃", Text("提示2"));
        Assert.NotNull(GameObject.Find("提示3"));
        Tap(0, -3);
        Assert.Null(GameObject.Find("提示面板"));
        SpriteRenderer warning = GameObject.Find("警告").GetComponent<SpriteRenderer>();
        Assert.NotNull(GameObject.Find("NinjaManager").transform.Find("忍者关卡1"));
        // The warning blinks: its alpha is below 0.1 at 0.2 s and above 0.9 at 0.4 s, and the
        // object is gone after about 1.1 s.
        Frames(0.2f);
        Assert.True(warning.color.a < 0.1f);
        Frames(0.2f);
        Assert.True(warning.color.a > 0.9f);
        Frames(0.7f);
        Assert.Null(GameObject.Find("警告"));

        // Calls SetNextUI directly instead of tapping, and checks the printed 完成教程 line.
        UI().SetNextUI();
        Assert.True(Printed("完成教程"));
        Frames(0.6f);
        Tap(0, -2.2f);
        Assert.Null(GameObject.Find("胜利面板"));
        Frames(0.6f);
        Assert.Equal("NinjiaVsSushi", GameObject.Find("VS").GetComponent<DragonBones.UnityArmatureComponent>().animation.lastAnimationName);
        Frames(1.1f);
        Assert.NotNull(GameObject.Find("中文ReadyGo"));
        Frames(1.1f);
        Assert.NotNull(GameObject.Find("NinjaManager").transform.Find("忍者关卡1"));
        Assert.Null(GameObject.Find("遮罩"));
        // At 5 s the timer shows a leading zero and two decimals, such as 05.00. At 10.5 s it
        // shows 0.0 and the level is won.
        Frames(5);
        Assert.Matches(@"^0\d\.\d\d$", Text("时间"));
        Frames(5.5f);
        Assert.Equal("0.0", Text("时间"));
        // NinjaLevel3 is 2 right after the win and 3 once the scene has reloaded below.
        Assert.Equal(2, PlayerPrefs.GetInt("NinjaLevel3"));
        Assert.NotNull(GameObject.Find("胜利面板"));

        Frames(0.6f);
        Tap(0, -2.2f);
        Frames(0.1f);
        Assert.Equal(2, Engine.Lines.FindAll(l => l == "scene: 忍者小游戏").Count);
        Assert.Equal(3, PlayerPrefs.GetInt("NinjaLevel3"));
        // The 关卡4 button turns interactable only about 0.6 s after the reload, together with the
        // 解锁瞬间 sound.
        Assert.False(GameObject.Find("关卡4").GetComponent<Button>().interactable);
        Frames(0.6f);
        Assert.True(Printed("sound: 解锁瞬间"));
        Assert.True(GameObject.Find("关卡4").GetComponent<Button>().interactable);
        // Checks that the button sits within the visible width before tapping at its x.
        Assert.InRange(At("关卡4").x, -8.9f, 8.9f);
        Tap(At("关卡4").x, 0);
        Frames(0.6f);
        Assert.Equal("NinjiaVsSushi", GameObject.Find("VS").GetComponent<DragonBones.UnityArmatureComponent>().animation.lastAnimationName);
        NoExceptions();
    }

    [Fact]
    public void TheSecondLevelTheFirstTimeShowsTwoTips()
    {
        Start();
        Tap(-3, 0);
        Frames(0.6f);
        Assert.Equal("撑到指定时间就算赢", Text("提示2"));
        Assert.Null(GameObject.Find("提示3"));
    }

    [Fact]
    public void SetAgainUIOpensTheFailPanelLaterAgainReloadsAndExitLeaves()
    {
        Start();
        UI().SetAgainUI();
        // The fail panel is still absent at 1.9 s and can be tapped by 2.7 s. A tap at (0, -2.2)
        // reloads the scene and one at (5, -2.2) leaves to 游戏入口.
        Frames(1.9f);
        Assert.Null(GameObject.Find("失败面板"));
        Frames(0.8f);
        Tap(0, -2.2f);
        Frames(0.1f);
        Assert.Equal(2, Engine.Lines.FindAll(l => l == "scene: 忍者小游戏").Count);
        UI().SetAgainUI();
        Frames(2.7f);
        Tap(5, -2.2f);
        Assert.Equal("游戏入口", SceneMgr.Instance.SceneName);
    }

    [Fact]
    public void AnotherSystemLanguageShowsTheEnglishSet()
    {
        // Set before Start so the language is already in place when the scene loads.
        Engine.systemLanguage = SystemLanguage.English;
        Start();
        Assert.NotNull(GameObject.Find("英文0"));
        Assert.Null(GameObject.Find("中文0"));
    }
}
