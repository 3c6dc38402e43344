using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using static Layout;

/// <summary>
/// 食物健康: feed 大宝 three foods, then the hot level (three fires, the extinguisher) and the cold level (the lens
/// finds the quilt and the sun, then a nine-piece jigsaw). The lens and its finds lie at camera z + 30 (20), the
/// jigsaw at camera z + 10 (0), as the scripts drag them.
/// </summary>
public static class FoodScene
{
    /// <summary>Where jigsaw piece n (1 to 9) belongs.</summary>
    public static Vector3 PiecePlace(int n) { return new Vector3((n - 1) % 3 * 1.5f, 1.5f - (n - 1) / 3 * 1.5f, 0); }

    public static void Build()
    {
        Shared(fingerTips: true, gameEnd: true);

        GameObject tooth = Obj("牙齿场景");
        FoodHealthMouseManager manager = tooth.AddComponent<FoodHealthMouseManager>();

        GameObject feeding = Obj("喂食");
        GameObject dabao = Obj("大宝", feeding.transform, 3, 0);
        Box(dabao, 2, 2, true);
        dabao.AddComponent<Rigidbody2D>().isKinematic = true;
        Set(dabao.AddComponent<FoodHealthPlayer>(), "toothDB", tooth);
        Armature(Obj("大宝动画", dabao.transform, 3, 0), "Idle", "OpenMouth", "Eat2", "DrinkCoke", "ToothPain");
        Transform foods = Obj("食物", feeding.transform).transform;
        string[] names = { "苹果", "蛋糕", "可乐" };
        for (int i = 0; i < 3; i++)
        {
            GameObject food = Obj(names[i], foods, -6 + 2 * i, -3);
            food.tag = i < 2 ? "Food" : "Cola";
            Box(food, 1, 1);
            food.AddComponent<SpriteRenderer>();
            food.AddComponent<FoodHealthMouseMove>();
        }
        Set(Obj("提示", feeding.transform).AddComponent<FoodHeathFingerTips>(), "_mousepoint", foods.GetChild(0).gameObject);
        GameObject tree = Obj("树", feeding.transform, -6, 3);
        Box(tree, 2, 2);
        Armature(tree, "Click", "Idle");
        tree.AddComponent<FoodHealthTree>();

        UnityArmatureComponent teeth = Armature(Obj("牙齿", tooth.transform, 3, 1), "Sarrow", "Sweat", "Trembling", "Warm", "Joy", "Happy");
        GameObject cold = ColdMouth(tooth.transform);
        GameObject heat = Hidden(Obj("热口腔背景", tooth.transform));
        for (int i = 0; i < 3; i++)
        {
            GameObject fire = Obj("火" + (i + 1), heat.transform, -2 + 2 * i, 2);
            fire.layer = 2;
            Box(fire, 1, 1);
            fire.AddComponent<ParticleSystem>().Play();
            Obj("烟", fire.transform, -2 + 2 * i, 2.5f).AddComponent<ParticleSystem>();
            fire.AddComponent<FoodHealthFire>();
        }
        GameObject extinguisher = Hidden(Obj("灭火器", heat.transform, -5, -3));
        Box(extinguisher, 1, 1);
        GameObject spray = Obj("雾", extinguisher.transform, -5, -1.5f);
        ParticleSystem.CollisionModule sprayHits = spray.AddComponent<ParticleSystem>().collision;
        sprayHits.enabled = true;
        sprayHits.sendCollisionMessages = true;
        Box(spray, 1, 1, true);
        extinguisher.AddComponent<FoodHealthExtinguisher>();
        Hidden(Obj("太阳", tooth.transform, 6, 3));
        GameObject mouth = Hidden(Obj("嘴巴", tooth.transform));
        Set(manager, "texiao", Hidden(Obj("特效", tooth.transform)).AddComponent<ParticleSystem>());
        Set(manager, "texiaoDB", Armature(Hidden(Obj("特效动画", tooth.transform)), "newAnimation"));

        GameObject level = Hidden(Ui("Level", Ui("Canvas", null, 0, 0).transform, 0, 0));
        Button("热食品", level.transform, -12, 1);
        Button("冷食品", level.transform, -12, -1);
        FoodHealthUIManager ui = level.AddComponent<FoodHealthUIManager>();
        Set(ui, "mouth", mouth);
        Set(ui, "coldmouth", cold);
        Set(ui, "heatmouth", heat);
        Set(ui, "toothDB", teeth);
        Set(ui, "extinguisher", extinguisher);
        Set(manager, "Level", level);
    }

    static GameObject ColdMouth(Transform tooth)
    {
        GameObject cold = Hidden(Obj("冷口腔背景", tooth));
        GameObject points = Obj("点", cold.transform);
        Vector3[] at = { new Vector3(5, 2, 20), new Vector3(5, -2, 20), new Vector3(7, -4, 0), new Vector3(7, 4, 0),
            new Vector3(-7, 3, 0), new Vector3(-7, 0, 0), new Vector3(-7, -3, 0), new Vector3(6, 4, 20), new Vector3(7.5f, 4, 20) };
        for (int i = 0; i < at.Length; i++) Obj("点" + i, points.transform, at[i].x, at[i].y, at[i].z);
        GameObject quilt = Obj("被子", cold.transform, -5, 2, 20);
        quilt.AddComponent<SpriteRenderer>();
        GameObject sun = Obj("太阳光", cold.transform, 0, 0, 20);
        Armature(sun);
        Set(sun.AddComponent<FoodHeathPoint>(), "point", new[] { points.transform.GetChild(0).gameObject, points.transform.GetChild(1).gameObject });

        GameObject jigsaw = Hidden(Obj("被子拼图", cold.transform));
        FoodHeathJigsawManager jigsawManager = jigsaw.AddComponent<FoodHeathJigsawManager>();
        Set(jigsawManager, "_system", Obj("粒子", jigsaw.transform).AddComponent<ParticleSystem>());
        GameObject tips = Obj("拼图提示", jigsaw.transform);
        Transform pieces = Obj("拼图", jigsaw.transform).transform;
        GameObject[] jigsaws = new GameObject[9];
        for (int n = 1; n <= 9; n++)
        {
            Hidden(Obj("提示" + n, tips.transform));
            Vector3 place = PiecePlace(n);
            GameObject piece = jigsaws[n - 1] = Hidden(Obj(n.ToString(), pieces, place.x, place.y));
            piece.AddComponent<SpriteRenderer>();
            Box(piece, 1, 1);
            FoodHeathJigsaw script = piece.AddComponent<FoodHeathJigsaw>();
            Set(script, "point", points);
            Set(script, "tips", tips);
        }
        Set(jigsawManager, "jigsaws", jigsaws);

        GameObject lens = Obj("放大镜", cold.transform, 0, -3, 20);
        Box(lens, 1, 1);
        FoodHeathMaskMove mask = lens.AddComponent<FoodHeathMaskMove>();
        Set(mask, "quilt", quilt);
        Set(mask, "sunlight", sun);
        Set(mask, "quiltJigsaw", jigsaw);
        Set(mask, "_points", points);
        return cold;
    }
}
