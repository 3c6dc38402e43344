/*
 * Blinks the sprite transparent and back in 0.2 s steps by chaining tweens until the object
 * destroys itself after one second.
 */
using DG.Tweening;
using UnityEngine;

public class NinjaWarning : MonoBehaviour {

    void Start() {
        Destroy(gameObject, 1f);
        SetDoFade();
    }

    void SetDoFade() {
        GetComponent<SpriteRenderer>().DOFade(0, 0.2f).onComplete = () => {
            GetComponent<SpriteRenderer>().DOFade(1, 0.2f).onComplete = () => {
                SetDoFade();
            };
        };
    }
}
