/*
 * A tree that plays its "Click" animation twice when clicked and returns to a looping "Idle" when
 * the complete event arrives. The listener is never removed and is added again on every click.
 */
using UnityEngine;
using DragonBones;

public class FoodHealthTree : MonoBehaviour
{
    UnityArmatureComponent tree;
    private void Start()
    {
        tree = GetComponent<UnityArmatureComponent>();
    }
    private void Update()
    {
    }

    private void OnMouseDown()
    {
        tree.animation.Play("Click", 2);
        tree.AddDBEventListener(EventObject.COMPLETE, Idle);
    }
    void Idle(string type, EventObject eventObject)
    {
        tree.animation.Play("Idle", 0);
    }
}
