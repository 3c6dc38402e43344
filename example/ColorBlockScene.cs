using UnityEngine;
using UnityEngine.UI;
using static Layout;

/// <summary>
/// 色块游戏: ten levels, each a rising row of colour blocks (two groups of five lanes, then Victory below them); the
/// player block (starting at 0 2) moves to the lane nearest the pointer (lanes at x -3, -1.5, 0, 1.5, 3) and clears
/// the blocks of its colour; a wrong colour pushes it up into "over".
/// </summary>
public static class ColorBlockScene
{
    public static readonly float[] Lanes = { -3, -1.5f, 0, 1.5f, 3 };

    public static void Build()
    {
        Shared(gameEnd: true);
        GameObject[] targets = new GameObject[10];
        for (int k = 0; k < 5; k++)
        {
            int lane = k;
            targets[k] = Engine.Prefab(() =>
            {
                GameObject block = Obj("色块" + lane, null, Lanes[lane], 0);
                Box(block, 1.4f, 1);
                block.AddComponent<ColorBlockTarget>();
                return block;
            });
            targets[5 + k] = Engine.Prefab(() =>
            {
                GameObject colour = Obj("颜色" + (lane + 1));
                colour.tag = "Block" + (lane + 1);
                Armature(colour, "Break");
                Obj("网格", colour.transform).AddComponent<MeshRenderer>();
                return colour;
            });
        }

        GameObject[] levels = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            levels[i] = Obj("关卡" + (i + 1));
            if (i > 0) Hidden(levels[i]);
            GameObject row = Obj("色块行", levels[i].transform);
            GameObject victory = Obj("Victory", row.transform, 0, -4);
            victory.tag = "Victory";
            Box(victory, 8, 1);
            Obj("牙斑菌", victory.transform, 0, -4);
            ColorBlockTargetNumbers numbers = row.AddComponent<ColorBlockTargetNumbers>();
            numbers.blockCount = 10;
            Set(numbers, "targets", targets);
        }

        GameObject[] points = new GameObject[5];
        for (int k = 0; k < 5; k++) points[k] = Obj("点" + k, null, Lanes[k], 2);
        Box(Obj("over", null, 0, 3.5f), 20, 1, true).tag = "over";
        Box(Obj("LowerWall", null, 0, -0.3f), 20, 3.4f, true).tag = "LowerWall";

        GameObject player = Obj("玩家", null, 0, 2);
        player.tag = "Block1";
        Box(player, 1, 1);
        player.AddComponent<Rigidbody2D>();
        Obj("颜色", player.transform, 0, 2);
        ColorBlockPlayer script = player.AddComponent<ColorBlockPlayer>();
        Set(script, "point", points);
        Set(script, "targetsDB", new[] { targets[5], targets[6], targets[7], targets[8] });

        Transform canvas = Ui("Canvas", null, 0, 0).transform;
        ColorBlockManager manager = Obj("ColorBlockManager").AddComponent<ColorBlockManager>();
        Set(manager, "Levels", levels);
        Set(manager, "fractionUI", new[] { Text("分数", canvas, 6, 4.5f, "0"), Text("关卡", canvas, 4, 4.5f, "1"), Text("目标", canvas, 8, 4.5f, "20") });
        GameObject win = Hidden(Ui("WinPanel", canvas, 0, 0));
        GameObject fail = Hidden(Ui("FailPanel", canvas, 0, 0));
        Set(manager, "nextLevel", Button("Next", win.transform, 0, -2));
        Set(manager, "againLevel", Button("Again", fail.transform, 0, -2));
        Set(manager, "nextUI", new[] { win, fail });
        Set(manager, "_returnbtns", new[] { Button("返回", canvas, -8, 4.5f), Button("返回2", fail.transform, -2, -2) });
        Set(manager, "bossDB", new[] { Armature(Obj("牙斑菌王", null, 6, 2), "Idle", "Die"), Armature(Hidden(Obj("牙斑菌王死", null, 6, 2)), "Die") });
    }
}
