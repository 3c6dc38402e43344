using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using static Layout;

/// <summary>
/// 忍者小游戏: nine level buttons in a row (the first at -6 0, then every 3 to the right, in a scrolling list); the
/// tips panel's button at 0 -3; the win and fail panels are scaled as the game's canvas is (a unit 0.01), so that
/// their groups slide in to local y -220, which puts Next and Again at 0 -2.2 and the exits at 5 -2.2.
/// </summary>
public static class NinjaScene
{
    public static void Build()
    {
        Shared();
        Transform canvas = Ui("Canvas", null, 0, 0).transform;
        NinjaUI ui = Obj("NinjaUI").AddComponent<NinjaUI>();
        ui.Chinese = Language("中文", canvas);
        ui.English = Language("英文", canvas);

        GameObject viewport = Ui("视口", Ui("关卡面板", canvas, 0, 0).transform, 0, 0);
        Transform content = Ui("内容", viewport.transform, 0, 0).transform;
        Button[] levels = new Button[9];
        for (int i = 0; i < 9; i++)
        {
            levels[i] = Button("关卡" + (i + 1), content, -6 + 3 * i, 0, 2, 2);
            levels[i].interactable = i < 3;
        }
        content.gameObject.AddComponent<NinjaScrollRect>();
        Set(ui, "_scrollRect", content);
        Set(ui, "_levelBtns", levels);
        Set(ui, "_timeUI", Text("时间", Hidden(Ui("计时", canvas, 0, 4)).transform, 0, 4, "10.00"));
        GameObject tips = Hidden(Ui("提示面板", canvas, 0, 0));
        Set(ui, "_tips", Button("知道了", tips.transform, 0, -3));
        Set(ui, "tipsText", new[] { Text("提示1", tips.transform, 0, 2), Text("提示2", tips.transform, 0, 1), Text("提示3", tips.transform, 0, 0) });
        Set(ui, "_VsDB", Armature(Hidden(Obj("VS", canvas)), "NinjiaVsSushi", "NinjiaVsCatBomb", "NinjiaVsCannon"));
        Set(ui, "_mask", Ui("遮罩", canvas, 0, 0));
        Set(ui, "_texiao", Engine.Prefab(() => Obj("解锁特效")).AddComponent<ParticleSystem>());

        Button next, exit1, again, exit;
        Panel(canvas, "胜利面板", "过关遮罩", out next, out exit1);
        Panel(canvas, "失败面板", "失败遮罩", out again, out exit);
        Set(ui, "_nextBtn", next);
        Set(ui, "_exitBtn1", exit1);
        Set(ui, "_againBtn", again);
        Set(ui, "_exitBtn", exit);

        GameObject[] prefabs = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            int level = i + 1;
            prefabs[i] = Engine.Prefab(() =>
            {
                GameObject root = Obj("忍者关卡" + level);
                Obj("警告", root.transform, 0, 3).AddComponent<SpriteRenderer>().gameObject.AddComponent<NinjaWarning>();
                return root;
            });
        }
        NinjaManager manager = Obj("NinjaManager").AddComponent<NinjaManager>();
        Set(manager, "_levels", prefabs);
        Set(manager, "_ninjaUI", ui);
    }

    /// <summary>Three pieces of art and, last, the hidden ReadyGo armature at the canvas's scale of 100.</summary>
    static GameObject[] Language(string name, Transform canvas)
    {
        GameObject[] set = new GameObject[4];
        for (int i = 0; i < 3; i++) set[i] = Ui(name + i, canvas, 0, 4);
        UnityArmatureComponent readyGo = Armature(Hidden(Obj(name + "ReadyGo", canvas)), "ReadyGo");
        readyGo.transform.localScale = new Vector3(100, 100, 100);
        set[3] = readyGo.gameObject;
        return set;
    }

    /// <summary>A hidden panel at the canvas's 0.01 scale: its cover off to the right, its group above the screen
    /// with the main button, and an exit button.</summary>
    static void Panel(Transform canvas, string name, string cover, out Button main, out Button exitButton)
    {
        GameObject panel = Hidden(Ui(name, canvas, 0, 0));
        panel.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        Ui(cover, panel.transform, 20, 0);
        main = Button(name + "按钮", Ui(name + "组", panel.transform, 0, 6).transform, 0, 6);
        exitButton = Button(name + "退出", panel.transform, 5, -2.2f);
    }
}
