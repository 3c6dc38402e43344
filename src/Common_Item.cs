/*
 * Drives a draggable 2D item through a small state machine: Update calls the handler for the
 * current State each frame, and subclasses override those handlers. In idle, a left click whose
 * raycast hits objTouch calls TouchDown, which records the grab offset and switches to touch.
 * UpdateTouch then moves the item with the pointer until the button is released. On release,
 * TouchUpOnHit runs if a trigger tagged hitTag still overlaps (tracked in objHit); otherwise
 * TouchUp sends the item back toward originPos, and reaching it returns the item to idle.
 */
using UnityEngine;

public class Common_Item : MonoBehaviour
{
    protected enum State
    {
        disable,
        idle,
        touch,
        wait,
        other,
        back
    }
    public GameObject objTouch;
    public LayerMask mask;
    public string hitTag;

    protected GameObject objHit;
    /// <summary>
    /// Starts as disable, the enum's first value, whose handler is empty, so the item ignores input
    /// until Idle is called.
    /// </summary>
    protected State state;
    /// <summary>
    /// Offset from the item to the pointer at grab time, kept so the item does not jump under the
    /// cursor.
    /// </summary>
    protected Vector2 dis = Vector2.zero;
    protected Vector2 originPos = Vector2.zero;     //物体初始位置

    void Start()
    {

    }

    public virtual void Update()
    {
        switch (state)
        {
            case State.disable:
                UpdateDisable();
                break;
            case State.idle:
                UpdateIdle();
                break;
            case State.touch:
                UpdateTouch();
                break;
            case State.wait:
                UpdateWait();
                break;
            case State.other:
                UpdateOther();
                break;
            case State.back:
                UpdateBack();
                break;
            default:
                break;
        }
    }

    protected virtual void UpdateIdle()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Clicks that land on UI are ignored so they do not also pick up an item behind it.
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                Debug.Log("点击到UI返回");
                return;
            }
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The cast runs only one unit along the camera ray and only against mask; a hit on any
            // collider other than objTouch is ignored.
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 1, mask);
            if (hit && hit.collider.gameObject == objTouch)
            {
                Debug.Log("点中" + hit.collider.gameObject.name);
                TouchDown();
            }
        }
    }

    public virtual void UpdateBack()
    {
        // Moves at 30 world units per second; once within 0.01 of originPos the item goes idle.
        transform.position = Vector2.MoveTowards(transform.position, this.originPos, Time.deltaTime * 30);
        if ((((Vector2)transform.position) - this.originPos).magnitude <= 0.01f)
        {
            Idle();
        }
    }

    /// <summary>
    /// 按下时调用
    /// </summary>
    public virtual void TouchDown()
    {
        Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Example: pointer at (5,3) and item at (4,2) give dis (1,1); a later pointer at (7,3)
        // places the item at (6,2) in FollowMouse.
        dis = mouse - transform.position;

        state = State.touch;
    }

    /// <summary>
    /// 按下作用
    /// </summary>
    public virtual void UpdateTouch()
    {
        FollowMouse();
        //松开鼠标
        if (Input.GetMouseButtonUp(0))
        {
            // objHit holds the last matching trigger entered and not yet exited.
            if (objHit != null)
            {
                //已经碰撞
                TouchUpOnHit();
            }
            else
            {
                //未碰撞
                TouchUp();
            }

        }
    }

    /// <summary>
    /// 跟随鼠标
    /// </summary>
    public virtual void FollowMouse()
    {
        transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - dis;
    }

    /// <summary>
    /// 空闲
    /// </summary>
    public virtual void Idle()
    {
        state = State.idle;
    }

    /// <summary>
    /// 弹起
    /// </summary>
    public virtual void TouchUp()
    {
        state = State.back;
    }

    /// <summary>
    ///搭上时放开
    /// </summary>
    public virtual void TouchUpOnHit()
    {
    }

    /// <summary>
    /// 等待
    /// </summary>
    public virtual void UpdateWait()
    {

    }

    /// <summary>
    /// 禁用
    /// </summary>
    public virtual void UpdateDisable()
    {

    }

    public virtual void UpdateOther()
    {

    }

    public virtual void OnHitEnter(Collider2D collision)
    {
        objHit = collision.gameObject;
    }

    public virtual void OnHitExit(Collider2D collision)
    {
        // Clears only when the exiting collider is the one recorded, so leaving an older overlap
        // does not drop a newer one.
        if (objHit == collision.gameObject)
        {
            objHit = null;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only colliders whose tag equals hitTag reach the overridable hit handlers.
        if (collision.tag == hitTag)
        {
            OnHitEnter(collision);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == hitTag)
        {
            OnHitExit(collision);
        }
    }
}
