/*
 * Drives the drill tool. A press picks it up, starts a looping sound and the rotate animation, and
 * on the first press detaches it and lowers the left hand. While it overlaps a "Toothholes"
 * collider, the hole's sprite alpha rises, the mask follows, and particles play at the hole. When
 * alpha reaches 1, the drill releases itself, sends one progress message, and removes that hole's
 * collider.
 */
using UnityEngine;
using DragonBones;//龙骨动画


/// <summary>
/// 钻牙器
/// </summary>
public class DentalGamesDrillers : MoveItemBase
{
    private UnityArmatureComponent _drillersDB;
    [SerializeField]
    private ParticleSystem texiao;
    private bool _parentbool = true;

    void OnEnable()
    {
        Tips_Touch.Instance.ShowChildObjectClick(this.gameObject, 1.5f);
       

    }
    protected override void Start()
    {
        base.Start();
        
        _drillersDB = transform.Find("钻牙器").GetComponent<UnityArmatureComponent>();
    }

    void OnMouseDown()
    {

        if (_parentbool)
        {
            _parentbool = false;
            StartPos.y = -2.5f;
            // The tool moves up to its grandparent only once, guarded by _parentbool.
            transform.parent = transform.parent.parent;
            Singleton<DentalGamesLeftHand>.Instance.DownMove();
        }
        Debug.Log("拿起砖牙器");

        // The looped sound runs until OnMouseUp stops it.
        Singleton<AudioManager>.Instance.PlayEffect("激光", true);//拿起音效
        if (transform.Find("提示") != null)
        {
            Destroy(transform.Find("提示").gameObject);
        }
        IsCanMove = true;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<CircleCollider2D>().enabled = true;
        
        _drillersDB.animation.Play("Rotate",0);

    }

    protected override void OnMouseUp()
    {
        texiao.Stop();
        Debug.Log("停止砖牙器");

        Singleton<AudioManager>.Instance.StopEffect("激光");//停止音效

        base.OnMouseUp();
        GetComponent<BoxCollider2D>().enabled = true;
        GetComponent<CircleCollider2D>().enabled = false;
        _drillersDB.animation.Play("Static", 0);
    }
    /// <summary>
    /// 触发碰撞器碰撞
    /// </summary>
    /// <param name="collision"></param>
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Toothholes")
        {
            _drillersDB.animation.Play("Drill", 0);
            
        }
    }

    /// <summary>
    /// 触发碰撞器离开
    /// </summary>
    /// <param name="collision"></param>
    protected override void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Toothholes")
        {
            texiao.Stop();
            // Leaving a hole switches from the drill animation back to plain rotation.
            _drillersDB.animation.Play("Rotate", 0);
        }
    }

    //触发碰撞器持续
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Toothholes")
        {
            texiao.transform.position = collision.transform.position;
            texiao.Play();
            Debug.Log("开始砖牙");
            Color _alpha = collision.GetComponent<SpriteRenderer>().color;
            // Alpha rises 0.5 per second, so a hole starting at alpha 0 needs 2 seconds of
            // contact.
            _alpha.a += 0.5f * Time.deltaTime;
          
            Singleton<MaskManager>.Instance.MaskMove(_alpha.a);
            collision.GetComponent<SpriteRenderer>().color = _alpha;
            if (_alpha.a >= 1)
            {
                if (collision.transform.Find("提示") != null)
                {
                    Destroy(collision.transform.Find("提示").gameObject);
                }
                // The tool is released first, so its colliders are restored, and then dragging is
                // disabled.
                OnMouseUp();
                IsCanMove = false;
                MessageCenter.DispatchMessage("OnAddToothFill", null);
                // Only the Collider2D component is destroyed. The hole stays visible but can no
                // longer trigger the drill.
                Destroy(collision);
            }
        }
        
    }

}
