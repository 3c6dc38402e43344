using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player: does Unity's part. It registers every scene layout, loads 游戏入口, then reads commands from standard
/// input, one a line (points in world units), and runs frames; the game's logs and sounds are printed as they come.
/// </summary>
public static class Program
{
    public static void RegisterScenes()
    {
        Engine.RegisterScene("游戏入口", EntryScene.Build);
        Engine.RegisterScene("SceneLoading", LoadingScene.Build);
        Engine.RegisterScene("关卡选择", LevelMapScene.Build);
        Engine.RegisterScene("食物健康", FoodScene.Build);
        Engine.RegisterScene("刷牙游戏", BrushScene.Build);
        Engine.RegisterScene("色块游戏", ColorBlockScene.Build);
        Engine.RegisterScene("牙医游戏", DentistScene.Build);
        Engine.RegisterScene("牙齿美容", BeautyScene.Build);
        Engine.RegisterScene("ShotGame", ShotScene.Build);
        Engine.RegisterScene("忍者小游戏", NinjaScene.Build);
    }

    public static void Main()
    {
        RegisterScenes();
        Engine.LoadScene("游戏入口");
        string line;
        while ((line = Console.ReadLine()) != null && Run(line)) { }
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Runs one command; false on quit.</summary>
    public static bool Run(string line)
    {
        string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return true;
        switch (a[0])
        {
            case "press": Engine.Press(F(a[1]), F(a[2])); break;
            case "release": Engine.Release(); break;
            case "move": Engine.Move(F(a[1]), F(a[2]), a.Length > 3 ? F(a[3]) : 0.2f); break;
            case "wait": Engine.Frames(F(a[1])); break;
            case "find":
                GameObject go = GameObject.Find(string.Join(" ", a, 1, a.Length - 1));
                Engine.Print(go == null ? "not found" : go.name + " at " + go.transform.position);
                break;
            case "scene": Engine.LoadScene(a[1]); break;
            case "quit": return false;
            default: Engine.Print("unknown command: " + a[0]); break;
        }
        return true;
    }
}
