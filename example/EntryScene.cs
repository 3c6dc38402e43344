using UnityEngine;
using static Layout;

/// <summary>
/// 游戏入口: the intro cartoon with its skip button, the three canvases it brings up, and the start object.
/// </summary>
public static class EntryScene
{
    public static void Build()
    {
        Shared();
        GameObject tg = Hidden(Obj("TGCanvas")), xy = Hidden(Obj("XYCanvas")), game = Hidden(Obj("GameCanvas"));
        GameObject start = Obj("StartButton", null, 0, -2);
        Box(start, 3, 2);
        start.AddComponent<StartButton>();

        GameObject cartoon = Ui("Cartoon", null, 0, 0);
        UICartoonMgr mgr = cartoon.AddComponent<UICartoonMgr>();
        Armature(Obj("动画", cartoon.transform), "Step");
        Set(mgr, "_btnSkip", Button("Skip", cartoon.transform, 0, 0, 17.8f, 10));
        Set(mgr, "_colors", new[] { new Color(0.9f, 0.9f, 1, 0.01f), new Color(1, 0.9f, 0.9f, 0.01f) });
        Set(mgr, "_tgCanvas", tg);
        Set(mgr, "_xyCanvas", xy);
        Set(mgr, "_gameCanvas", game);
        Set(mgr, "_createPlayer", start.GetComponent<StartButton>());
    }
}
