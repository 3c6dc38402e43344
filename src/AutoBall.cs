/*
 * Tweens the object along an arc to a target: X over 0.6 s, Y up 3 units then down to one below
 * the target, then enables gravity.
 */
using UnityEngine;
using DG.Tweening;

public class AutoBall : MonoBehaviour {

    public void AutoMove(GameObject Target) {
        transform.DOMoveX(Target.transform.position.x, 0.6f);
        float y = transform.position.y + 3f;
        transform.DOMoveY(y, 0.3f).SetEase(Ease.OutQuad).onComplete = () => {
            transform.DOMoveY(Target.transform.position.y - 1, 0.3f).SetEase(Ease.InQuad).onComplete = () => {
                GetComponent<Rigidbody2D>().gravityScale = 1;
            };
        };
    }
}
