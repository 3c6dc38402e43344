/*
 * Makes a brace draggable; if released without fitting, it tweens to 10 units right of its start.
 * When its trigger meets an object tagged Mouse, it hides the first three children under each
 * target's parent and shows its two targets with their opening animations. It then tells the
 * manager to bring in the gear, sends its own name so the gear scrubs the matching pair, and
 * destroys its own parent.
 */
using DG.Tweening;
using UnityEngine;
using DragonBones;

public class DentalBeautyOrthopaedic : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _orthopaedic;


    private Vector3 _selfpoint;
    private Tween _tween;
    bool _canDrag = true;


    // Start is called before the first frame update
    void Start()
    {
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
        if (_canDrag)
        {
            Debug.Log("拿起矫正器");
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
            mousePos.z = 0;

            transform.position = mousePos;

        }
    }


    private void OnMouseUp()
    {

        if (_canDrag)
        {

            Debug.Log("放开矫正器");
            _tween = transform.DOMove(_selfpoint + new Vector3(10f, 0, 0), 0.5f);

        }


    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Mouse")
        {
            // Children 0–2 under each parent are hidden, so each parent needs at least three
            // children. Only this brace's pair is shown afterwards.
            for (int i = 0; i < 3; i++)
            {
                _orthopaedic[0].transform.parent.GetChild(i).gameObject.SetActive(false);
                _orthopaedic[1].transform.parent.GetChild(i).gameObject.SetActive(false);
            }
            _orthopaedic[0].SetActive(true);
            _orthopaedic[1].SetActive(true);

            // Both targets start with the strawberry animation. A brace named 矫正器2 then replaces
            // the first one's animation, and a brace named 矫正器3 replaces the second.
            _orthopaedic[0].GetComponent<UnityArmatureComponent>().animation.Play("TeethStrawberryBefore", 0);
            _orthopaedic[1].GetComponent<UnityArmatureComponent>().animation.Play("TeethStrawberryBefore", 0);
            if (gameObject.name == "矫正器2")
            {
                _orthopaedic[0].GetComponent<UnityArmatureComponent>().animation.Play("TeethSunBefore", 0);
            }
            if (gameObject.name == "矫正器3")
            {
                _orthopaedic[1].GetComponent<UnityArmatureComponent>().animation.Play("TeethStarBefore", 0);

            }
            Debug.Log("带上牙套");
            MessageCenter.DispatchMessage("OnGearManager", null);
            // The gear matches this name against its three cases to pick the armatures it scrubs.
            MessageCenter.DispatchMessage("OnOrthopaedic", new MessageEntity(null, new object[] { gameObject.name }));
            // Destroying the parent removes this brace together with everything else under that
            // parent.
            Destroy(transform.parent.gameObject);
        }

    }
}
