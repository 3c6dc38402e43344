using UnityEngine;
using static Layout;

/// <summary>
/// 牙医游戏: the tools come up in the left hand to rest at 5.5 -2.5: the drill for the holes, the needle for the
/// spots, the filler for the cavities (teeth A at 1.5 1 and B at -1.5 1), the clip for the bad teeth (-3 -0.8 and
/// 3 -0.8); then the good teeth from the tray (-7.4 +-1) go into the gaps and the gear (5.5 2) turns them home.
/// </summary>
public static class DentistScene
{
    public static void Build()
    {
        Shared(gameEnd: true);
        GameObject diagram = Obj("步骤图", null, 0, 10);
        Armature(Obj("步骤动画", diagram.transform, 0, 10), "Step1", "Step2", "Step3", "Step4", "Step5");
        diagram.AddComponent<StepDiagram>();
        Obj("进度", Obj("进度条", null, 0, 4.5f).transform, 0, 4.5f).AddComponent<MaskManager>();

        GameObject[] tips = new GameObject[6];
        for (int i = 0; i < 2; i++)
        {
            float x = i == 0 ? 1.5f : -1.5f;
            string n = i == 0 ? "A" : "B";
            GameObject tooth = Obj("牙齿" + n, null, x, 1);
            GameObject hole = tips[4 + i] = Obj("洞" + n, tooth.transform, x, 1);
            Spot(hole, "Toothholes", 0);
            GameObject fill = Obj("蛀牙" + n, tooth.transform, x, 1);
            fill.tag = "Filltooth";
            Circle(fill, 0.3f, true);
            Spot(tips[i] = Obj("麻药点" + n, fill.transform, x, 1), "Toothwater", 0);
            Obj("牙洞" + n, fill.transform, x, 1).AddComponent<SpriteRenderer>();
        }
        GameObject[] slots = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            slots[i] = tips[2 + i] = Obj("坏牙位" + (i + 1), null, i == 0 ? -3 : 3, -0.8f);
            Circle(Obj("坏牙" + (i + 1), slots[i].transform, i == 0 ? -3 : 3, -0.8f), 0.3f, true).tag = "Badteeth";
        }

        Transform holder = Obj("左手", Obj("牙医").transform, 5.5f, -8).AddComponent<DentalGamesLeftHand>().transform;
        GameObject drill = Tool(holder, "钻牙器", new Vector2(0, 0), "Rotate", "Drill", "Static");
        Set(drill.AddComponent<DentalGamesDrillers>(), "texiao", Obj("钻牙特效").AddComponent<ParticleSystem>());
        GameObject needle = Hidden(Tool(holder, "麻醉针", new Vector2(-1.5f, -1.05f), "Inject"));
        GameObject sting = Obj("牙齿刺");
        sting.AddComponent<MeshRenderer>();
        Set(needle.AddComponent<DentalGamesNeedle>(), "_toothstishi", sting);
        GameObject fillers = Hidden(Tool(holder, "补牙器", new Vector2(0, 0), "Fill", "Static"));
        fillers.AddComponent<DentalGamesFillers>();
        GameObject clip = Hidden(Tool(holder, "夹子", new Vector2(0, 0.5f), "Clamp", "Clamp2", "Static"));
        DentalGamesClip clipScript = clip.AddComponent<DentalGamesClip>();
        Set(clipScript, "_toothclipDB", clip);
        Set(clipScript, "_trash", Hidden(Obj("垃圾桶")));

        GameObject tray = Hidden(Obj("牙盘", null, -17.38f, 0));
        GameObject[] nice = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            nice[i] = Hidden(Obj("好牙齿" + (i + 1), tray.transform, -17.4f, i == 0 ? 1 : -1));
            nice[i].AddComponent<SpriteRenderer>();
            Box(nice[i], 0.8f, 0.8f);
            Set(nice[i].AddComponent<DentalGamesNiceTeeth>(), "_teethpoint", slots[i]);
        }
        GameObject gear = Hidden(Obj("齿轮", null, 5.5f, 2));
        Circle(gear, 1.2f, false);
        Set(gear.AddComponent<DentalGamesGear>(), "niceteeth", nice);

        DentalGamesFillTooth manager = Obj("管理").AddComponent<DentalGamesFillTooth>();
        Set(manager, "_drillers", drill);
        Set(manager, "_needle", needle);
        Set(manager, "_fillers", fillers);
        Set(manager, "_clips", clip);
        Set(manager, "_gear", gear);
        Set(manager, "_tray", tray);
        Set(manager, "_tips", tips);
        Set(manager, "_niceteeth", nice);
        Set(manager, "_texiaos", new[] { Obj("完成特效").AddComponent<ParticleSystem>(), Obj("闪亮特效").AddComponent<ParticleSystem>() });
    }

    static CircleCollider2D Circle(GameObject go, float radius, bool trigger)
    {
        CircleCollider2D c = go.AddComponent<CircleCollider2D>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>A target spot: its tag, a small trigger and a sprite of the given alpha.</summary>
    static void Spot(GameObject go, string tag, float alpha)
    {
        go.tag = tag;
        Circle(go, 0.3f, true);
        go.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
    }

    /// <summary>A tool in the hand, one unit above it (its first pickup takes it out of the hand): sprite, box to take it by, working circle (off), kinematic body and
    /// its armature child.</summary>
    static GameObject Tool(Transform holder, string armature, Vector2 tip, params string[] animations)
    {
        GameObject tool = Obj(armature + "工具", holder, 5.5f, -7);
        tool.AddComponent<SpriteRenderer>();
        Box(tool, 1, 1, true);
        CircleCollider2D circle = Circle(tool, 0.3f, true);
        circle.offset = tip;
        circle.enabled = false;
        tool.AddComponent<Rigidbody2D>().isKinematic = true;
        Armature(Obj(armature, tool.transform, 5.5f, -7), animations);
        return tool;
    }
}
