/*
 * Lets the player drag the tweezers to pick up food debris. Dragging swaps the box collider for
 * the circle collider and keeps the tweezers 1.5 units left of the pointer, and release tweens
 * them back to the start position. Touching a "Dregs" object closes the armature, hides the
 * debris' parent, shows the trash hint, moves the tweezers to the debris plus x and locks
 * dragging. Two seconds later it announces Step3, and the next raised StepDiagram.stepdiagrambool
 * makes the oral cavity script on the grandparent start the brushing stage.
 */
using UnityEngine;
using DG.Tweening;
using DragonBones;

public class BrushTeethTweezers : MonoBehaviour
{
    public Vector3 x;
    [SerializeField]
    private GameObject _Trash;

    private Vector3 _selfpoint;
    private Tween _tween;
    private bool _canDrag = true,_stepdiagram;
    private UnityArmatureComponent _tweezersDB;

    private void Start()
    {
        // The position captured here is where each release tweens the tweezers back while dragging
        // is allowed.
        _selfpoint = transform.position;
        _tweezersDB = transform.Find("镊子菜渣").GetComponent<UnityArmatureComponent>();
    }
    private void Update()
    {
        if (_stepdiagram&&StepDiagram.stepdiagrambool) 
        {
            StepDiagram.stepdiagrambool = false;
            _stepdiagram = false;
            transform.parent.parent.GetComponent<BrushTeethOralCavity>().Onbrushteeth();
        }
    }

    private void OnEnable()
    {
        Singleton<Tips_Touch>.Instance.ShowChildObjectClick(gameObject,2);
    }

    private void OnMouseDown()
    {
        if (transform.Find("提示") != null)
        {
            Destroy(transform.Find("提示").gameObject);
        }
        if (_canDrag)
        {
            Debug.Log("拿起镊子");
        }
  
    }
    private void OnMouseDrag()
    {
        if (_canDrag)
        {
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<CircleCollider2D>().enabled = true;
            Vector3 pz = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Zeroing z keeps the tweezers on the 2D plane, since ScreenToWorldPoint carries the
            // camera's depth.
            pz.z = 0;
            transform.position = pz + new Vector3(-1.5f, 0, 0);
        }
    }
    private void OnMouseUp()
    {
        if (_canDrag)
        {
            Debug.Log("放开镊子");
            GetComponent<BoxCollider2D>().enabled = true;
            GetComponent<CircleCollider2D>().enabled = false;
            _tween = transform.DOMove(_selfpoint, .5f);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag=="Dregs")
        {
            Singleton<AudioManager>.Instance.PlayEffect("点击音效1", false);
            Debug.Log("夹起菜渣");
            _Trash.SetActive(true);
            Singleton<Tips_Touch>.Instance.ShowChildObjectClick(_Trash,2);
            collision.transform.parent.gameObject.SetActive(false);
            _tweezersDB.animation.Play("Close", 1);
            Debug.Log("丢到垃圾桶");
            _tween = transform.DOMove(collision.transform.position + x, .5f).OnComplete(() => _tweezersDB.animation.Play("Open", 1));
            _canDrag = false;
            if (transform.Find("提示") != null)
            {
                Destroy(transform.Find("提示").gameObject);
            }
            // Both delays count from the pickup: the sound plays at 1.5 seconds, then Step3 and
            // the local flag follow at 2 seconds.
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1.5f, () => { Singleton<AudioManager>.Instance.PlayEffect("垃圾瓶子", false); });
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(2, () => { MessageCenter.DispatchMessage("OnPlayDBStepDiagram", new MessageEntity(null, "Step3")); _stepdiagram = true; });
           
        }
    }

}
