using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using static Layout;

/// <summary>
/// 关卡选择: five level armatures with their buttons, and the map character.
/// </summary>
public static class LevelMapScene
{
    public static void Build()
    {
        Shared();
        LevelManager levels = Obj("LevelManager").AddComponent<LevelManager>();
        Transform canvas = Ui("Canvas", null, 0, 0).transform;
        UnityArmatureComponent[] leve = new UnityArmatureComponent[5];
        Button[] buttons = new Button[5];
        for (int i = 0; i < 5; i++)
        {
            float x = -6 + 3 * i;
            leve[i] = Armature(Obj("Level" + (i + 1), null, x, 2), "Idle", "Unlock");
            buttons[i] = Button("BtnLevel" + (i + 1), canvas, x, 2, 2, 2);
        }
        Set(levels, "Leve", leve);
        Set(levels, "_btnLv", buttons);

        GameObject player = Obj("大宝", null, -6, -2);
        Box(player, 2, 4);
        player.AddComponent<LeveManagerPlayer>();
        Armature(Obj("大宝动画", player.transform), "Idle", "Greet", "Laugh");
    }
}
