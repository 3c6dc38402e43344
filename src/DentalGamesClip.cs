/*
 * Drives the tooth-pulling tool. The first press detaches the tool from its holder and lowers the
 * left hand. Touching a "Badteeth" object while the button is held clamps that tooth under the
 * tool and freezes free dragging. The player then wiggles the tool: a leftward drag and a release
 * count one clamp, then a rightward drag and a release count the second. After that, an upward
 * drag lifts the tooth. Once the tool is above y 2, the tooth drops into the trash, one progress
 * message goes out, and 1.5 seconds later the tool is free and its state is reset.
 */
using UnityEngine;
using DG.Tweening;
using DragonBones;//龙骨动画


/// <summary>
/// 拔牙器
/// </summary>
public class DentalGamesClip : MoveItemBase
{
    private int _direction = 1;//方向
    [SerializeField]
    private GameObject _toothclipDB;
    private UnityArmatureComponent _clipDB;//龙骨动画
    /// <summary>
    /// Counts wiggle releases while a tooth is clamped. Two are needed before lifting.
    /// </summary>
    private int _clampcount;//夹子计算器
    private GameObject _badteeth;//坏牙
    private bool _parentbool = true;
    private DG.Tweening.Tweener tweener;
    /// <summary>
    /// Pointer position from the previous frame while a tooth is clamped. A zero x means no anchor
    /// is set.
    /// </summary>
    private Vector2 _startmyselfX;

    private bool _toothclipDBbool;

    [SerializeField]
    private GameObject _trash;//垃圾桶
    void OnEnable()
    {

        Tips_Touch.Instance.ShowChildObjectClick(this.gameObject, 1.5f);

    }
    protected override void Start()
    {
        base.Start();

        _clipDB = transform.Find("夹子").GetComponent<UnityArmatureComponent>();
    }

    void Update()
    {
        //拔牙动画
        if (Input.GetMouseButton(0) && !IsCanMove && _startmyselfX.x != 0)
        {
            // This only runs while a tooth is clamped (IsCanMove false) and OnMouseDown has
            // recorded an anchor.
            Vector2 _mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 _dragDelta = _mousePosition - _startmyselfX;//差距
            // Moving the anchor each frame makes _dragDelta the movement for this frame only.
            _startmyselfX = _mousePosition;
            // _direction becomes -1 after the first wiggle, so the second wiggle needs a rightward
            // raw drag and the lift needs an upward one. A raw move of (0, 0.1) becomes (0, -0.1),
            // which passes the y < 0 test and raises the tool by 0.1.
            _dragDelta = _dragDelta * _direction;//方向


            if (_dragDelta.x < 0 && _clampcount < 2)//左键
            {
                // Only a flag is set here. The clamp is counted when the button is released.
                _toothclipDBbool = true;

            }

            //下一步拔牙
            if (_clampcount >= 2 && _dragDelta.y < 0)
            {
                //丢进垃圾桶
                Debug.Log("向上拔牙");
                // Zeroing x keeps the lift vertical.
                _dragDelta.x = 0;
                transform.position -= (Vector3)_dragDelta;

                if (transform.position.y > 2)
                {
                    _clipDB.sortingOrder = 26;
                    Debug.Log("丢进垃圾桶");
                    
                    SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.5f,()=> {

                        Singleton<AudioManager>.Instance.PlayEffect("垃圾瓶子");
                    });//垃圾音效

                    _trash.SetActive(true);

                    // The trash can appears under the tooth at y -0.5.
                    Vector3 pos = _badteeth.transform.position;
                    pos.y = -0.5f;

                    _trash.transform.position = pos;

                    Tips_Touch.Instance.Close();
                    // Removing the tooth's collider stops it from triggering the tool again.
                    // Reparenting to the tool's parent makes it stop following the tool.
                    Destroy(_badteeth.GetComponent<CircleCollider2D>());
                    _badteeth.transform.parent = transform.parent.transform;
                    tweener = _badteeth.transform.DOMoveY(-3.1f, 1f);
                   
                    // The tweener field is overwritten, but both the fall tween and the shrink
                    // tween still play.
                    tweener = _badteeth.transform.DOScale(0.5f, 0.5f);

                    _clampcount = 0;
                    // Clearing the anchor and the count stops this branch from running again for
                    // this tooth.
                    _startmyselfX = Vector2.zero;
                    _direction = 1;
                    MessageCenter.DispatchMessage("OnAddToothFill", null);
                    GetComponent<CircleCollider2D>().enabled = false;
                    GetComponent<BoxCollider2D>().enabled = false;

                    // After 1.5 seconds, dragging is re-enabled and OnMouseUp is called so the
                    // release logic puts the colliders back.
                    SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1.5f, () => {
                        StartPos = Vector3.zero;
                        IsCanMove = true;
                        OnMouseUp();
                        _trash.SetActive(false);
                        Destroy(_badteeth);

                        GetComponent<BoxCollider2D>().enabled = true;
                    });
                }
            }
        }
    }

    /// <summary>
    /// A press while IsCanMove is false does not pick the tool up. It records the anchor for wiggle
    /// and lift dragging instead.
    /// </summary>
    void OnMouseDown()
    {
        if (transform.Find("提示") != null)
        {
            Destroy(transform.Find("提示").gameObject);
        }
        if (IsCanMove)
        {
            // _parentbool makes the detach and the hand lowering happen only on the first pick-up.
            if (_parentbool)
            {
                _parentbool = false;
                StartPos.y = -2.5f;
                transform.parent = transform.parent.parent;
                Singleton<DentalGamesLeftHand>.Instance.DownMove();
            }
            _clipDB.sortingOrder = 15;
            Debug.Log("拿起拔牙器");
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<CircleCollider2D>().enabled = true;

        }
        else
        {
            _startmyselfX = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

    }
    protected override void OnMouseDrag()
    {
        base.OnMouseDrag();

    }


    protected override void OnMouseUp()
    {
        base.OnMouseUp();
        if (IsCanMove)
        {
            Debug.Log("放开拔牙器");
            GetComponent<BoxCollider2D>().enabled = true;
            GetComponent<CircleCollider2D>().enabled = false;
            _clipDB.animation.Play("Static", 0);
        }

        // Each release after a qualifying drag adds one clamp and flips the direction. The second
        // clamp swaps the hint to the upward arrow.
        if (_toothclipDBbool)//拔牙音效
        {
            Debug.Log("拔牙");
            Singleton<AudioManager>.Instance.PlayEffect("其他物品1");
            Tips_Touch.Instance.Show(transform.position, MoveType.right);
            _startmyselfX = Vector2.zero;
            _toothclipDBbool = false;
            _direction = -1;
            _clampcount++;
            if (_clampcount >= 2)
            {
                Tips_Touch.Instance.Show(transform.position, MoveType.up);
            }
            _clipDB.animation.Play("Clamp2", 1);
        }
        
    }
    



    /// <summary>
    /// 触发碰撞器碰撞
    /// </summary>
    /// <param name="collision"></param>
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        // A tooth is only grabbed while the button is held, so a dropped tool passing over it does
        // nothing.
        if (collision.gameObject.tag == "Badteeth" && Input.GetMouseButton(0))
        {
          Debug.Log("夹住坏牙");
          GetComponent<BoxCollider2D>().enabled = true;
          _badteeth = collision.gameObject;
          _clipDB.animation.Play("Clamp", 1);
          IsCanMove = false;
          if (_badteeth.transform.parent.transform.Find("提示") != null)
          {
            Destroy(_badteeth.transform.parent.transform.Find("提示").gameObject);
          }
          // Parenting the tooth under the clip object makes it move with the tool during the lift.
          _badteeth.transform.parent = _toothclipDB.transform;

          Tips_Touch.Instance.Show(transform.position, MoveType.left);
        }
        
    }

    /// <summary>
    /// 触发碰撞器离开
    /// </summary>
    /// <param name="collision"></param>
    protected override void OnTriggerExit2D(Collider2D collision)
    {
        
    }
}
