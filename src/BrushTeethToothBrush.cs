/*
 * Runs the brushing step. While the mouse button is held, the brush animates and its trigger
 * collider is on, and each contact with a "Blotpoint" advances a mask value and a counter. Six
 * contacts finish one point, and the next point's x position is then sent as
 * "OnToothBrushDrawMask". After six points (36 contacts), it announces Step4, removes the mask and
 * its own Rigidbody2D, and waits for StepDiagram.stepdiagrambool to show the mouthwash and hide
 * itself.
 */
using UnityEngine;
using DG.Tweening;
using DragonBones;

public class BrushTeethToothBrush : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _points;

    [SerializeField]
    private GameObject _mouthwash;

    private int _blotcount = 0, _pointcount = 0;

    private UnityArmatureComponent _toothbrushDB;

    private float mask = 0;

    private bool _stepdiagram = false,_blotbool=true;
    private void Start()
    {
        _toothbrushDB = transform.Find("牙刷").GetComponent<UnityArmatureComponent>();
    }

    private void OnEnable()
    {
        Singleton<Tips_Touch>.Instance.ShowChildObjectClick(gameObject,2);
    }
    private void Update()
    {
        // Both flags must be set. The local one is raised only after brushing finishes, so an
        // earlier stepdiagrambool is left for other scripts, and the shared flag is cleared so it
        // is consumed once.
        if (_stepdiagram&&StepDiagram.stepdiagrambool) 
        {
            StepDiagram.stepdiagrambool = false;
            _stepdiagram = false;
            _mouthwash.SetActive(true);
            gameObject.SetActive(false);
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (transform.Find("提示") != null)
            {
                Destroy(transform.Find("提示").gameObject);
            }
            Debug.Log("开始刷牙");
            if (_pointcount < _points.Length)
            {
                // The guard keeps the index in range once _pointcount has passed the last point.
                MessageCenter.DispatchMessage("OnToothBrushDrawMask", new MessageEntity(null, _points[_pointcount].transform.position.x));
            }
            _toothbrushDB.animation.Play("Brush", 0);
            GetComponent<CircleCollider2D>().enabled = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Debug.Log("停止刷牙");
            _toothbrushDB.animation.Play("Static", 0);
            GetComponent<CircleCollider2D>().enabled = false;
        }
    }
    private void OnMouseDrag()
    {
    }

    private void OnMouseUp()
    {
    }

    private void OnMouseDown()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Blotpoint"&&_blotbool)
        {
            Singleton<AudioManager>.Instance.PlayEffect("摩擦1", false);
            _blotcount++;
            // Each contact adds 0.027, so after all 36 contacts the value passed to MaskMove is
            // about 0.972.
            mask += 0.027f;
            Singleton<MaskManager>.Instance.MaskMove(mask);
            if (_blotcount >= 6)
            {
                _blotcount = 0;
                _pointcount++;
                Debug.Log(_pointcount);
                if (_pointcount >= 6)
                {
                    MessageCenter.DispatchMessage("OnPlayDBStepDiagram", new MessageEntity(null, "Step4"));
                    Singleton<MaskManager>.Instance.Destroy();
                    Debug.Log("刷牙完成");
                    _blotbool = false;
                    _stepdiagram = true;
                    Destroy(GetComponent<Rigidbody2D>());
                    return;
                }
                MessageCenter.DispatchMessage("OnToothBrushDrawMask", new MessageEntity(null, _points[_pointcount].transform.position.x));
            }
        }
    }

    private void OnDestroy()
    {
        _blotcount = 0 ;
        _pointcount = 0;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {

    }
}
