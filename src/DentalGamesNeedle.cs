/*
 * Drives the anesthetic needle. A press picks it up, and the first press detaches it and lowers
 * the hand. Touching "Toothwater" locks the needle into an injecting pose at that spot and fades
 * in the spike mesh. While the button is held there, a progress value rises and drives the sprite
 * alpha, the mask and the injection animation frame. At full progress the needle plays a sound,
 * fades the mesh out, removes the target's collider, releases itself and sends one progress
 * message.
 */
using UnityEngine;
using DG.Tweening;
using DragonBones;//龙骨动画

/// <summary>
/// 麻醉针
/// </summary>
public class DentalGamesNeedle : MoveItemBase
{
    private UnityArmatureComponent _needleDB;
    /// <summary>
    /// Injection progress from 0 to 1. Releasing the needle while it can move resets it to 0.
    /// </summary>
    private float _timeDB;
    private DG.Tweening.Tweener _tweener;
    [SerializeField]
    private GameObject _toothstishi;//牙齿刺
    private bool _parentbool = true;

    private Vector3 _injectAngles;

    void OnEnable()
    {

        Tips_Touch.Instance.ShowChildObjectClick(this.gameObject, 1.5f);

    }

    protected override void Start()
    {
        // The injecting pose is the starting rotation plus 25 degrees. It is captured before the
        // base start logic runs.
        _injectAngles = transform.localEulerAngles;//初试角度
        _injectAngles.z += 25;
        base.Start();

        _needleDB = transform.Find("麻醉针").GetComponent<UnityArmatureComponent>();

    }

    void OnMouseDown()
    {
        // Every press re-enables dragging, even after an injection has frozen the needle.
        IsCanMove = true;
        if (_parentbool)
        {
            _parentbool = false;
            StartPos.y = -2.5f;
            transform.parent = transform.parent.parent;
            Singleton<DentalGamesLeftHand>.Instance.DownMove();
        }
        Debug.Log("拿起麻醉针");
        if (transform.Find("提示") != null)
        {
            Destroy(transform.Find("提示").gameObject);
        }
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<CircleCollider2D>().enabled = true;
      

    }


    protected override void OnMouseUp()
    {
        base.OnMouseUp();
        if (IsCanMove)
        {
            Debug.Log("放下砖牙");
            GetComponent<BoxCollider2D>().enabled = true;
            GetComponent<CircleCollider2D>().enabled = false;
            _timeDB = 0;
        }
  

    }

    /// <summary>
    /// 触发碰撞器碰撞
    /// </summary>
    /// <param name="collision"></param>
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Toothwater")
        {
          _toothstishi.GetComponent<MeshRenderer>().material.DOFade(1, 2);
          IsCanMove = false;
          transform.localEulerAngles = _injectAngles;
          // The needle is placed at a fixed offset of (1.1, 1.9) from the target.
          transform.position = collision.transform.position + new Vector3(1.1f, 1.9f, 0);
        }
    }
      
    /// <summary>
    /// 触发碰撞器持续
    /// </summary>
    /// <param name="collision"></param>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Toothwater")
        {
            if (Input.GetMouseButtonDown(0))
            {
                Debug.Log("开始注射");
            }
            if (Input.GetMouseButton(0))
            {
                _timeDB += 0.5f * Time.deltaTime;
                // Progress grows 0.5 per second. Once it reaches 0.95, after about 1.9 seconds, it
                // snaps to exactly 1 so the equality check below can succeed.
                if (_timeDB >= 0.95f)
                {
                    _timeDB = 1;
                }
                Color _alpha = collision.GetComponent<SpriteRenderer>().color;
                // Alpha is set directly from progress, so a fresh hold after a release starts the
                // fade over from near 0.
                _alpha.a = _timeDB;
                
                Singleton<MaskManager>.Instance.MaskMove(_alpha.a);
                collision.GetComponent<SpriteRenderer>().color = _alpha;
                _needleDB.animation.GotoAndStopByProgress("Inject",_timeDB);
                if (_timeDB == 1)
                {
                    Singleton<AudioManager>.Instance.PlayEffect("点击音效1");

                    if (collision.transform.Find("提示")!= null)
                    {
                        Destroy(collision.transform.Find("提示").gameObject);
                    }
                    _toothstishi.GetComponent<MeshRenderer>().material.DOFade(0, 2);
                    // Only the collider component is removed, so the target stays visible but
                    // stops triggering.
                    Destroy(collision);
                    // IsCanMove is set true so OnMouseUp runs its release branch, and then false
                    // so the finished needle stays put.
                    IsCanMove = true;
                    OnMouseUp();
                    IsCanMove = false;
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
    }  
}
