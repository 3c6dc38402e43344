/*
 * A food item the player drags to the character. Start stores its resting position. A press hides
 * the finger hint, drops the player's pending idle listener and plays OpenMouth once. A drag
 * follows the mouse at depth 30 from the camera. A release loops Idle and tweens the item back to
 * rest over 0.5 seconds.
 */
using UnityEngine;
using DragonBones;
using DG.Tweening;

public class FoodHealthMouseMove : MonoBehaviour
{
    UnityArmatureComponent player;
    private Vector2 selfposition;
    Tweener tweener;

    private void Start()
    {
        selfposition = transform.position;
        player = GameObject.Find("大宝").transform.GetChild(0).GetComponent<UnityArmatureComponent>();
    }
    private void Update()
    {

    }
    private void OnEnable()
    {
    }
    private void OnMouseDown()
    {
        Singleton<Finger_Tips>.Instance.CloseFinger();
        Debug.Log("拿起食物");
        // This keeps FoodHealthPlayer's OnIdle from firing on the next animation completion and
        // replacing OpenMouth with Idle.
        player.transform.parent.gameObject.GetComponent<FoodHealthPlayer>().RemoveIdle();
        player.animation.Play("OpenMouth", 1);
    }

    private void OnMouseDrag()
    {
        Vector3 target = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 30);
        transform.position = Camera.main.ScreenToWorldPoint(target);
    }

    private void OnMouseUp()
    {
        player.animation.Play("Idle", 0);
        tweener = transform.DOMove(selfposition, 0.5f, false);
    }
}
