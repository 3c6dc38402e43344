using UnityEngine;
using static Layout;

/// <summary>
/// ShotGame: the ball waits at BallPoint (-6 -3); press above and to its right (for instance -2.5 -1), drag to
/// aim, release to throw. On the way: the letter "A" (-0.7 1.5), the hoop (rims at 2.1 and 3.9, y -0.5) with its
/// CleanShot and GoalCol triggers, then the ground.
/// </summary>
public static class ShotScene
{
    public static void Build()
    {
        Shared();
        Obj("BallPoint", null, -6, -3);
        Obj("PointContainer");
        Button("暂停", Ui("Canvas", null, 0, 0).transform, 7.5f, 4.2f);

        GameObject ball = Obj("Ball", null, -6, -3);
        ball.AddComponent<CircleCollider2D>().radius = 0.3f;
        ball.AddComponent<Rigidbody2D>().gravityScale = 0;
        ball.AddComponent<SpriteRenderer>().enabled = false;
        BallCtrl ctrl = ball.AddComponent<BallCtrl>();
        ctrl.HitAE = "中枪";
        ctrl._preLine = Engine.Prefab(() =>
        {
            GameObject dot = Obj("辅助点");
            dot.AddComponent<SpriteRenderer>();
            return dot;
        });
        GameObject[] items = new GameObject[2];
        for (int i = 0; i < 2; i++)
            items[i] = Engine.Prefab(() =>
            {
                GameObject item = Obj("道具");
                item.AddComponent<SpriteRenderer>();
                item.AddComponent<Rigidbody2D>();
                return item;
            });
        Set(ball.AddComponent<BallDropItem>(), "_items", items);
        ball.AddComponent<AutoBall>();

        Box(Obj("A", null, -0.7f, 1.5f), 1, 1, true).tag = "Letter";
        Box(Obj("篮筐左", null, 2.1f, -0.5f), 0.2f, 0.2f);
        Box(Obj("篮筐右", null, 3.9f, -0.5f), 0.2f, 0.2f);
        Box(Obj("空心1", null, 3, 0), 1.4f, 0.3f, true).tag = "CleanShot";
        Box(Obj("空心2", null, 3, -0.5f), 1.4f, 0.3f, true).tag = "CleanShot";
        Box(Obj("GoalCol", null, 3, -1), 1.4f, 0.3f, true);
        Box(Obj("地面", null, 0, -5.5f), 20, 1, true).tag = "Ground";
        Box(Obj("墙左", null, -9.5f, 0), 1, 12, true).tag = "Wall";
        Box(Obj("墙右", null, 9.5f, 0), 1, 12, true).tag = "Wall";
    }
}
