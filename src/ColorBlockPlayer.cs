/*
 * Controls the player's colour block. While the mouse is held outside UI, the block snaps
 * horizontally to the nearest of five lane points. Its tag names its colour: staying in contact
 * with a block whose first child shares that tag fades that child's mesh. At zero alpha it scores,
 * tells targets at that y to break and, on every second clear, swaps in a random new colour child
 * and tag. A collision with "Victory" reports a win; triggers report a loss on "over" and send
 * speed values at "LowerWall". Manager messages show, hide and reset it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ColorBlockPlayer : MonoBehaviour
{
    [SerializeField]
    private GameObject[] point;

    [SerializeField]
    private GameObject[] targetsDB;

    private Tweener tweener;

    private int blockcount;

    private Vector3 self;

    Color color;

    MeshRenderer mesh;
    private void Start()
    {
        self = transform.position;
        MessageCenter.AddMsgListener("OnSetPlayerActive", OnSetPlayerActive);
    }
    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("OnSetPlayerActive", OnSetPlayerActive);
    }
    private void OnSetPlayerActive(MessageEntity msgEntity)
    {
        // Every show or hide first returns the block to the position captured in Start.
        transform.position = self;
        gameObject.SetActive((bool)msgEntity.Value[0]);
    }

    private void Update()
    {
        if (Input.GetMouseButton(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            OnMove();
        }
    }

    private void OnMove()
    {
        Vector3 mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float mousex = mousepos.x;
        // The pointer's y is replaced with the block's own, so only horizontal distance decides
        // the nearest lane.
        mousepos.y = transform.position.y;
        mousepos.z = 0;
        float x, x1, x2, x3, x4;
        x = Vector3.Distance(mousepos, point[0].transform.position);
        x1 = Vector3.Distance(mousepos, point[1].transform.position);
        x2 = Vector3.Distance(mousepos, point[2].transform.position);
        x3 = Vector3.Distance(mousepos, point[3].transform.position);
        x4 = Vector3.Distance(mousepos, point[4].transform.position);
        // Each check needs a strict minimum, so on an exact tie between two points none matches
        // and mousepos.x stays at the pointer's x.
        if (x < x1 && x < x2 && x < x3 && x < x4)
        {
            mousepos.x = point[0].transform.position.x;
        }
        if (x1 < x && x1 < x2 && x1 < x3 && x1 < x4)
        {
            mousepos.x = point[1].transform.position.x;
        }
        if (x2 < x && x2 < x1 && x2 < x3 && x2 < x4)
        {
            mousepos.x = point[2].transform.position.x;
        }
        if (x3 < x && x3 < x2 && x3 < x4 && x3 < x1)
        {
            mousepos.x = point[3].transform.position.x;
        }
        if (x4 < x && x4 < x2 && x4 < x3 && x4 < x1)
        {
            mousepos.x = point[4].transform.position.x;
        }
        if (Mathf.Abs(mousex-mousepos.x)>1) 
        {
            tweener = transform.DOMoveX(mousepos.x, .01f);
        }
        if (Mathf.Abs(mousex - mousepos.x) < .5f)
        {
            tweener = transform.DOMoveX(mousepos.x, .3f);
        }
        tweener = transform.DOMoveX(mousepos.x, .15f);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag=="Victory") 
        {
            Debug.Log("消灭敌人");
            VoiceManager.Instance.PlayVoices(new string[] { "消灭牙斑菌" });
            Singleton<AudioManager>.Instance.PlayEffect("闪亮2", false);
            MessageCenter.DispatchMessage("OnLevelManager", new MessageEntity(null, true));
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Victory") 
        {
            MessageCenter.DispatchMessage("OnSetSpeedTarNum", new MessageEntity(null, 0));
        }
        if (collision.gameObject.transform.GetChild(0).tag == gameObject.tag)
        {
            mesh = collision.transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>();
            color = mesh.material.color;
            // Alpha drops by 7 per second, so a fully opaque child fades out after about 0.14
            // seconds of continuous contact.
            color.a -= (7 * Time.deltaTime);
            mesh.material.color = color;
            if (color.a <= 0)
            {
                Debug.Log("消除");
                Singleton<AudioManager>.Instance.PlayEffect("消灭", false);
                MessageCenter.DispatchMessage("OnAddFractionManager", null);
                // The collided block's y is sent so that ColorBlockTarget instances at exactly
                // that y break.
                MessageCenter.DispatchMessage("OnDBPlayTar", new MessageEntity(null, collision.transform.position.y));
                blockcount++;
                if (blockcount >= 2)
                {
                    blockcount = 0;
                    Destroy(transform.GetChild(0).gameObject);
                    // Integer Random.Range excludes the maximum, so rannum is 0 to 3; after the
                    // increment, prefab index 0 gives tag Block1 and index 3 gives Block4.
                    int rannum = Random.Range(0, 4);
                    GameObject _temp = Instantiate(targetsDB[rannum]);
                    rannum++;
                    gameObject.tag = "Block" + rannum;
                    _temp.transform.parent = transform;
                    _temp.transform.localPosition = Vector3.zero;           
                }
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.transform.GetChild(0).tag == gameObject.tag)
        {
            // Leaving a matching block restores full alpha to the last faded mesh, so a partial
            // fade does not carry over.
            color.a = 1;
            if (mesh != null)
            {
                mesh.material.color = color;
            }
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "over") 
        {
            gameObject.SetActive(false);
            MessageCenter.DispatchMessage("OnSetSpeedTarNum", new MessageEntity(null, 0));
            MessageCenter.DispatchMessage("OnLevelManager", new MessageEntity(null, false));
        }
        if (collision.gameObject.tag == "LowerWall")
        {
            // While the block is inside LowerWall the speed message carries 10, and leaving it
            // sends 1.
            MessageCenter.DispatchMessage("OnSetSpeedTarNum", new MessageEntity(null, 10));
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "LowerWall")
        {
            MessageCenter.DispatchMessage("OnSetSpeedTarNum", new MessageEntity(null, 1));
        }
    }
}
