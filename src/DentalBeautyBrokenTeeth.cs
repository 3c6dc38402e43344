/*
 * Lets the player drag a broken tooth toward a target point. If it comes within 0.5 units during
 * the drag, it snaps under that point, stops dragging and sends an OnBrokenTeethManager message.
 * Once seated, staying in a trigger tagged Laser lowers it slowly and moves the mask, and it sends
 * the same message again when it reaches the bottom. If it is released before snapping, it tweens
 * to a spot 9.4 units right of where it started.
 */
using DG.Tweening;
using UnityEngine;

public class DentalBeautyBrokenTeeth : MonoBehaviour
{
    [SerializeField]
    private GameObject _brokenpoint;
    private Vector3 _selfpoint;
    private Tween _tween;
    bool _canDrag = true;


    // Start is called before the first frame update
    void Start()
    {
        // The start position is captured once. OnMouseUp tweens to this point offset by 9.4 on x,
        // not to the point itself.
        _selfpoint = transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }


    private void OnEnable()
    {
        Tips_Touch.Instance.ShowChildObjectClick(this.gameObject, 1.5f);
    }

    private void OnMouseDown()
    {
        // The touch hint on the target is shown only while the target point has no children at
        // all.
        if (_brokenpoint.transform.childCount == 0)
        {
            Tips_Touch.Instance.ShowChildObjectClick(_brokenpoint, 1.5f);
        }

        Finger_Tips.Instance.CloseFinger();

        if (_canDrag)
        {
            Debug.Log("拿起烂牙");
        }

        if (transform.Find("提示") != null)
        {
            Destroy(transform.Find("提示").gameObject);
        }
    }

    private void OnMouseDrag()
    {
        if (_canDrag)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Zeroing z keeps the tooth on the 2D plane; otherwise it would take the depth
            // returned from the camera conversion.
            mousePos.z = 0;
            transform.position = mousePos;

            float d = Vector3.Distance(transform.position, _brokenpoint.transform.position);

            // 0.5 world units is the snap radius, and the check runs during the drag, so snapping
            // does not wait for release.
            if (d <= 0.5f)
            {
               
                if (_brokenpoint.transform.Find("提示") != null)
                {
                    Destroy(_brokenpoint.transform.Find("提示").gameObject);
                }

                 Debug.Log("拼上烂牙");
                MessageCenter.DispatchMessage("OnBrokenTeethManager", null);
                // Swapping to the box collider and clearing _canDrag ends dragging and makes later
                // OnMouseUp calls skip the return tween.
                GetComponent<BoxCollider2D>().enabled = true;
                GetComponent<CircleCollider2D>().enabled = false;
                _canDrag = false;
                // Snapped teeth draw at sorting order 13, except the object named 烂牙3, which gets
                // 12.
                transform.GetComponent<SpriteRenderer>().sortingOrder = 13;
                if (gameObject.name == "烂牙3")
                {
                    transform.GetComponent<SpriteRenderer>().sortingOrder = 12;
                }
                transform.parent = _brokenpoint.transform;
                // Local y 0.15 is the seated height that the laser trigger later lowers toward
                // 0.05.
                transform.localPosition = new Vector3(0, 0.15f, 0);
            }
        }
    }


    private void OnMouseUp()
    {
        if (_canDrag)
        {
            if (_brokenpoint.transform.Find("提示") != null)
            {
                Destroy(_brokenpoint.transform.Find("提示").gameObject);
            }

             Debug.Log("放开烂牙");
            // The sound is delayed 0.3 s, the same length as the return tween.
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.3f, () =>
            {
                AudioManager.Instance.PlayEffect("其他物品2",false);
            });
            _tween = transform.DOMove(_selfpoint + new Vector3(9.4f, 0, 0), 0.3f);
        }


    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Laser")
        {
            // Inside the laser the tooth sinks 0.1 units per second, so from 0.15 it needs about
            // one second of contact to reach 0.05. The mask value is 1 − y·6.6: 0.01 at y 0.15 and
            // about 0.67 at 0.05. At the bottom it is set to 0.95 and the second message is sent.
            if (transform.localPosition.y >= 0.05f)
            {
                transform.localPosition -= new Vector3(0, 0.1f, 0) * Time.deltaTime;

                MaskManager.Instance.MaskMove(1f - transform.localPosition.y * 6.6f);
                if(transform.localPosition.y <= 0.05f)
                {
                    MaskManager.Instance.MaskMove(0.95f);
                    MessageCenter.DispatchMessage("OnBrokenTeethManager", null);
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Laser")
        {
            Debug.Log("激光烂牙");
        }
    }
}
