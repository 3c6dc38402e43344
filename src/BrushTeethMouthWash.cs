/*
 * A rinse cup the player drags onto the mouth. When it touches a collider tagged "Mouthwash", the
 * sound plays 0.3 seconds later. The touched object's BrushTeethOralCavity is told to wash and to
 * clear blots, and the cup destroys itself. Showing the cup starts a click hint, and picking it up
 * deletes the child "提示" hint object.
 */
using UnityEngine;

public class BrushTeethMouthWash : MoveItemBase
{
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Mouthwash")
        {
            Debug.Log("开始漱口");
            // The delayed callback uses only the audio singleton and not this object, so it is
            // unaffected by the Destroy call that follows at once.
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.3f, delegate ()
            {
                Singleton<AudioManager>.Instance.PlayEffect("漱口", false);
            });
            collision.GetComponent<BrushTeethOralCavity>().OnWashMouth();
            collision.GetComponent<BrushTeethOralCavity>().DestroyBlot();
            Destroy(gameObject);
        }
    }
    private void OnEnable()
    {
        Singleton<Tips_Touch>.Instance.ShowChildObjectClick(gameObject, 2f);
    }
    private void OnMouseDown()
    {
        if (transform.Find("提示") != null)
        {
            Destroy(transform.Find("提示").gameObject);
        }
        Debug.Log("拿起漱口杯");
    }

    protected override void OnMouseUp()
    {
        Debug.Log("放开漱口杯");
        base.OnMouseUp();
    }

    /// <summary>
    /// This override has an empty body and does not call base, so MoveItemBase's exit handling
    /// never runs for the cup.
    /// </summary>
    protected override void OnTriggerExit2D(Collider2D collision)
    {
    }
}
