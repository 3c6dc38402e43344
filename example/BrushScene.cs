using UnityEngine;
using static Layout;

/// <summary>
/// 刷牙游戏: squeeze the paste (the tube at 0 -1), OK (slides in to 7 -3), the tweezers (-6 -3) take the food bit
/// (1 0) to the trash, presses brush the six blot points, and the rinse cup (-6 -3) goes on the mouth (0 0).
/// </summary>
public static class BrushScene
{
    public static void Build()
    {
        Shared(gameEnd: true);
        GameObject diagram = Obj("步骤图", null, 0, 10);
        Armature(Obj("步骤动画", diagram.transform, 0, 10), "Step1", "Step2", "Step3", "Step4");
        diagram.AddComponent<StepDiagram>();

        GameObject paste = Obj("挤牙膏", null, 0, -1);
        Box(paste, 3, 2);
        BrushTeethToothPaste squeeze = paste.AddComponent<BrushTeethToothPaste>();
        GameObject intro = Obj("牙膏动画", paste.transform, 0, -1);
        for (int i = 0; i < 9; i++)
        {
            GameObject part = Obj("部件" + i, intro.transform, 0, -1);
            if (i == 0 || i == 8) part.AddComponent<MeshRenderer>();
        }
        Set(squeeze, "_toothpasteDb", Armature(intro, "Idle"));
        Set(squeeze, "_toothpasteDB", Armature(Obj("牙膏", paste.transform, 0, -1), "OpenLid", "SueezeToothpaste"));
        Set(squeeze, "_mask", Obj("遮罩", paste.transform, 0, -1));
        Set(squeeze, "_beans", new[] { Hidden(Obj("豆1", paste.transform)), Hidden(Obj("豆2", paste.transform)), Hidden(Obj("豆3", paste.transform)) });
        GameObject ok = Obj("OK", paste.transform, 12, -3);
        ok.AddComponent<CircleCollider2D>();
        ok.AddComponent<SpriteRenderer>();
        ok.AddComponent<BrushTeethOKbtn>();
        Set(squeeze, "_OKbtn", ok);

        GameObject mouth = Hidden(Obj("口腔场景"));
        mouth.tag = "Mouthwash";
        mouth.layer = 2;
        Box(mouth, 4, 3, true);
        BrushTeethOralCavity cavity = mouth.AddComponent<BrushTeethOralCavity>();
        Armature(Obj("口腔", mouth.transform), "Open", "Idle", "CloseMouth", "IdleClose", "WashMouth");

        Transform pick = Obj("夹菜渣", mouth.transform).transform;
        GameObject trash = Hidden(Obj("垃圾桶", pick, 6, -3));
        GameObject bit = Obj("菜渣", pick, 1, 0);
        Box(Obj("渣", bit.transform, 1, 0), 0.5f, 0.5f).tag = "Dregs";
        GameObject tweezers = Obj("镊子", pick, -6, -3);
        Box(tweezers, 1, 1);
        CircleCollider2D tip = tweezers.AddComponent<CircleCollider2D>();
        tip.offset = new Vector2(1.5f, 0);
        tip.radius = 0.3f;
        tip.enabled = false;
        tweezers.AddComponent<Rigidbody2D>().isKinematic = true;
        Armature(Obj("镊子菜渣", tweezers.transform, -6, -3), "Close", "Open");
        BrushTeethTweezers tongs = tweezers.AddComponent<BrushTeethTweezers>();
        tongs.x = trash.transform.position - bit.transform.position;
        Set(tongs, "_Trash", trash);

        GameObject blot = Hidden(Obj("牙渍", mouth.transform));
        GameObject[] points = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            points[i] = Obj("点" + i, blot.transform, -1.25f + 0.5f * i, -0.5f);
            points[i].tag = "Blotpoint";
            Box(points[i], 0.2f, 0.2f, true);
        }
        GameObject cup = Hidden(Obj("漱口杯", mouth.transform, -6, -3));
        Box(cup, 1, 1);
        cup.AddComponent<SpriteRenderer>();
        cup.AddComponent<Rigidbody2D>().isKinematic = true;
        cup.AddComponent<BrushTeethMouthWash>();

        GameObject brush = Hidden(Obj("刷牙", Obj("刷牙", mouth.transform).transform, 0, -0.5f));
        brush.AddComponent<CircleCollider2D>().radius = 1.5f;
        brush.GetComponent<CircleCollider2D>().enabled = false;
        brush.AddComponent<Rigidbody2D>().isKinematic = true;
        Armature(Obj("牙刷", brush.transform, 0, -0.5f), "Brush", "Static");
        BrushTeethToothBrush brushing = brush.AddComponent<BrushTeethToothBrush>();
        Set(brushing, "_points", points);
        Set(brushing, "_mouthwash", cup);

        GameObject schedule = Hidden(Obj("进度条", mouth.transform, 0, 4));
        Obj("进度", schedule.transform, 0, 4).AddComponent<MaskManager>();
        Set(cavity, "_schedule", schedule);
        Set(cavity, "_blot", blot);
        Set(cavity, "_texiao", Obj("闪亮", mouth.transform).AddComponent<ParticleSystem>());

        BrushTeethMangaer manager = Obj("管理").AddComponent<BrushTeethMangaer>();
        Set(manager, "_toothpaste", paste);
        Set(manager, "_oralcavity", mouth);
    }
}
