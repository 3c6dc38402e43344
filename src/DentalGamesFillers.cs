/*
 * Drives the filling tool. While it overlaps a "Filltooth" object, it fades every child sprite of
 * that object and moves the mask by the amount filled. When a child's alpha reaches zero, the
 * whole object is destroyed, dragging stays enabled, and a progress message is sent. Picking the
 * tool up and releasing it swaps between the box and circle colliders and between the fill and
 * static animations.
 */
using UnityEngine;
using DragonBones;//龙骨动画

/// <summary>
/// 补牙器
/// </summary>
public class DentalGamesFillers : MoveItemBase
{
    private UnityArmatureComponent _fillersDB;//龙骨动画
    private bool _parentbool = true;

    void OnEnable()
    {
        Tips_Touch.Instance.ShowChildObjectClick(this.gameObject, 1.5f);

    }

    protected override void Start()
    {
        base.Start();
        
        _fillersDB = transform.Find("补牙器").GetComponent<UnityArmatureComponent>();
    }

    void OnMouseDown()
    {

        // The tool moves up to its grandparent and lowers the hand on the first press only.
        if (_parentbool)
        {
            _parentbool = false;
            StartPos.y = -2.5f;
            transform.parent = transform.parent.parent;
            Singleton<DentalGamesLeftHand>.Instance.DownMove();
        }

        if (transform.Find("提示") != null)
        {
            Destroy(transform.Find("提示").gameObject);
        }
        // The sound, the collider swap and the animation run only when the tool is allowed to
        // move.
        if (IsCanMove)
        {
            Debug.Log("拿起补牙器");

            Singleton<AudioManager>.Instance.PlayEffect("抹平", true);//拿起音效


            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<CircleCollider2D>().enabled = true;
            
            _fillersDB.animation.Play("Fill", 0);
        }
        
    }

    protected override void OnMouseUp()
    {
        base.OnMouseUp();
        if (IsCanMove)
        {
            Debug.Log("放开补牙器");

            Singleton<AudioManager>.Instance.StopEffect("抹平");//停止音效

            GetComponent<BoxCollider2D>().enabled = true;
            GetComponent<CircleCollider2D>().enabled = false;
            _fillersDB.animation.Play("Static", 0);
        }

    }
    /// <summary>
    /// 触发碰撞器碰撞
    /// </summary>
    /// <param name="collision"></param>
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Filltooth")
        {
            Debug.Log("开始补牙");

        }
    }

    //触发碰撞器持续
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Filltooth")
        {
            Color _alpha = new Color();
            // All children fade in the same frame at 0.5 alpha per second, so children starting at
            // 1 vanish after 2 seconds.
            for (int _i = 0; _i < collision.transform.childCount; _i++)//补牙
            {

                _alpha = collision.transform.GetChild(_i).GetComponent<SpriteRenderer>().color;
                _alpha.a -= 0.5f * Time.deltaTime;
                
                // The mask gets the filled fraction: 1 minus the remaining alpha.
                Singleton<MaskManager>.Instance.MaskMove(1 - _alpha.a);
                collision.transform.GetChild(_i).GetComponent<SpriteRenderer>().color = _alpha;
                if (_alpha.a <= 0)
                {
                    // Destroy happens at the end of the frame, so the loop keeps going over the
                    // remaining children. Any of them that also reach zero send their own message
                    // in this frame.
                    Destroy(collision.gameObject);
                    IsCanMove = true;
                    MessageCenter.DispatchMessage("OnAddToothFill", null);
                }
            }
        }
        
    }

    /// <summary>
    /// 触发碰撞器离开
    /// </summary>
    /// <param name="collision"></param>
    protected override void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("停止补牙");
    }
}
