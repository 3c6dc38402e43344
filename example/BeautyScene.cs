using UnityEngine;
using static Layout;

/// <summary>
/// 牙齿美容: the tray slides in with three broken teeth (-7 0, -7 -1.5, -7 -3) for the gaps (-1 1, 0 1, 1 1); the
/// laser rises to 4 -3.31 to lower them; then three braces come on the tray for the mouth (0 0.5), and the gear
/// (5 1) turns them.
/// </summary>
public static class BeautyScene
{
    public static void Build()
    {
        Shared(fingerTips: true, gameEnd: true);
        GameObject diagram = Obj("步骤图", null, 0, 10);
        Armature(Obj("步骤动画", diagram.transform, 0, 10), "Step1", "Step2", "Step3");
        diagram.AddComponent<StepDiagram>();
        Obj("进度", Obj("进度条", null, 0, 4.5f).transform, 0, 4.5f).AddComponent<MaskManager>();

        GameObject filling = Obj("补牙");
        GameObject[] gaps = new GameObject[3];
        for (int i = 0; i < 3; i++) gaps[i] = Obj("缺口" + (i + 1), filling.transform, i - 1, 1);
        GameObject laserHolder = Obj("激光座", filling.transform, 4, -10);
        GameObject laser = Obj("激光器", laserHolder.transform, 4, -10);
        laser.tag = "Laser";
        Armature(laser, "Shoot", "Static");
        Box(laser, 0.6f, 0.6f, true);
        laser.AddComponent<CircleCollider2D>().radius = 0.3f;
        laser.GetComponent<CircleCollider2D>().isTrigger = true;
        laser.GetComponent<CircleCollider2D>().enabled = false;
        laser.AddComponent<Rigidbody2D>().isKinematic = true;
        laser.AddComponent<DentalBeautyLaser>();

        GameObject correct = Hidden(Obj("矫正"));
        Box(Obj("嘴", correct.transform, 0, 0.5f), 3, 2, true).tag = "Mouse";
        GameObject[][] pairs = new GameObject[3][];
        Transform upper = Obj("上牙", correct.transform, 0, 1).transform, lower = Obj("下牙", correct.transform, 0, 0).transform;
        for (int i = 0; i < 3; i++)
        {
            pairs[i] = new[] { Jaw("上牙" + (i + 1), upper), Jaw("下牙" + (i + 1), lower) };
        }

        GameObject tray = Obj("牙盘", null, -16.4f, -1.5f);
        GameObject braces = Hidden(Obj("矫正器", tray.transform, -16.4f, -1.5f));
        for (int i = 0; i < 3; i++)
        {
            GameObject tooth = Obj(i == 2 ? "烂牙3" : "烂牙" + (i + 1), tray.transform, -16.4f, -1.5f * i);
            tooth.AddComponent<SpriteRenderer>();
            tooth.AddComponent<CircleCollider2D>().radius = 0.4f;
            Box(tooth, 0.6f, 0.6f, true).enabled = false;
            Set(tooth.AddComponent<DentalBeautyBrokenTeeth>(), "_brokenpoint", gaps[i]);

            GameObject brace = Obj("矫正器" + (i + 1), braces.transform, -16.4f, -1.5f * i);
            Box(brace, 0.8f, 0.8f, true);
            brace.AddComponent<Rigidbody2D>().isKinematic = true;
            Set(brace.AddComponent<DentalBeautyOrthopaedic>(), "_orthopaedic", pairs[i]);
        }

        GameObject gear = Hidden(Obj("齿轮", null, 5, 1));
        gear.AddComponent<CircleCollider2D>().radius = 1.2f;
        DentalBeautyGear turn = gear.AddComponent<DentalBeautyGear>();
        Set(turn, "_orthopaedic1", pairs[0]);
        Set(turn, "_orthopaedic2", pairs[1]);
        Set(turn, "_orthopaedic3", pairs[2]);
        Set(turn, "_texiao", Obj("齿轮特效", gear.transform, 5, 1).AddComponent<ParticleSystem>());

        DentalBeautyManager manager = Obj("管理").AddComponent<DentalBeautyManager>();
        Set(manager, "_laser", laserHolder);
        Set(manager, "_gear", gear);
        Set(manager, "_Toothfilling", filling);
        Set(manager, "_Correctteeth", correct);
        Set(manager, "_tray", tray);
        Set(manager, "_brokenpoint", gaps[0]);
        Set(manager, "_correct", braces);
    }

    static GameObject Jaw(string name, Transform parent)
    {
        GameObject jaw = Hidden(Obj(name, parent, 0, parent.position.y));
        Armature(jaw, "TeethStrawberryBefore", "TeethSunBefore", "TeethStarBefore", "Rotate");
        return jaw;
    }
}
