/*
 * Runs the toothpaste step. Start announces Step1, and once StepDiagram.stepdiagrambool is raised,
 * Update consumes it, plays a voice and the intro armature, and fades two of its children in. When
 * that armature completes, it is destroyed and the tube plays "OpenLid", and only after that
 * completes can the player squeeze. Dragging slides _mask right; its local x divided by 4.5 sets
 * the squeeze animation's progress, reveals beans and brings in the OK button. Releasing past 35%
 * marks the squeeze finished and locks further squeezing.
 */
using UnityEngine;
using DG.Tweening;
using DragonBones;

public class BrushTeethToothPaste : MonoBehaviour
{
    [SerializeField]
    private GameObject _mask;

    [SerializeField]
    private UnityArmatureComponent _toothpasteDB;
    [SerializeField]
    private GameObject[] _beans;

    [SerializeField]
    private GameObject _OKbtn;

    /// <summary>
    /// _canSqueeze opens after the lid animation and closes after a release past 35%;
    /// _squeezeStarted is set on the first press while squeezing is open.
    /// </summary>
    private bool _unfinished = true,_canSqueeze,_squeezeStarted;
    private Tweener _tweener;
    private float percentage;


    [SerializeField]
    private UnityArmatureComponent _toothpasteDb;
    private void Start()
    {
        MessageCenter.DispatchMessage("OnPlayDBStepDiagram", new MessageEntity(null, "Step1"));
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0, () => { });
    }
    private void Update()
    {
        Debug.Log(StepDiagram.stepdiagrambool);
        if (StepDiagram.stepdiagrambool) 
        {
            StepDiagram.stepdiagrambool = false;
            Debug.Log("挤出来的牙膏大概像花生米一样大就可以了");
            VoiceManager.Instance.PlayVoices(new string[] { "挤出来的牙膏大概像花生米一样大就可以了" });
            _toothpasteDb.animation.Play("Idle", 1);
            Debug.Log(_toothpasteDb.transform.GetChild(7).name);
            _toothpasteDb.transform.GetChild(0).GetComponent<MeshRenderer>().material.DOFade(1, 3);
            _toothpasteDb.transform.GetChild(8).GetComponent<MeshRenderer>().material.DOFade(1, 3);
            _toothpasteDb.AddDBEventListener(EventObject.COMPLETE, OnOpenLid);      
        }
    }

    //发生动画盖子打开 关闭挤牙膏游戏 播放牙膏盖子打开动画
    private void OnOpenLid(string type, EventObject eventObject)
    {
        Destroy(_toothpasteDb.gameObject);
        _toothpasteDb.RemoveDBEventListener(EventObject.COMPLETE, OnOpenLid);
        _toothpasteDB.animation.Play("OpenLid", 1);
        _toothpasteDB.AddDBEventListener(EventObject.COMPLETE, OnLidOpened);
    }
    private void OnLidOpened(string type, EventObject eventObject)
    {
        _canSqueeze = true;
    }

    //挤牙膏
    private void OnMouseDown()
    {
        
        if (_canSqueeze) 
        {
            _squeezeStarted = true;
            Debug.Log("开始挤牙膏");
            Singleton<AudioManager>.Instance.PlayEffect("移动", true);
        }
    }
    
    private void OnMouseDrag()
    {
        if (_squeezeStarted&&_canSqueeze) 
        {    
            // The mask advances one unit per second of dragging regardless of pointer movement.
            // Percentage is its local x over 4.5, so x 2.25 gives 0.5.
            _mask.transform.position += new Vector3(1, 0, 0) * Time.deltaTime;
           percentage = _mask.transform.localPosition.x / 4.5f;
            // Values from 0.95 up snap to 1, so the animation is shown at full progress.
            if (percentage >= 0.95f)
            {
                percentage = 1;
            }
            _toothpasteDB.animation.GotoAndStopByProgress("SueezeToothpaste", percentage);
            // The thresholds 0.25, 0.55 and 0.85 each switch on one more bean; at 0.6, for
            // example, the first two are visible.
            if (percentage > .25f)
            {
                _beans[0].SetActive(true);
            }
            if (percentage > .55f)
            {
                _beans[1].SetActive(true);
            }
            if (percentage > .85f)
            {
                _beans[2].SetActive(true);
            }
            if (percentage<.35f)
            {
                Debug.Log("挤牙膏过少");
            }
            if (percentage > .65f)
            {
                Debug.Log("挤牙膏过多");
            }
            if (percentage>.35f) 
            {
                _OKbtn.transform.DOMoveX(7, .5f);
            }
        }
        

    }

    private void OnMouseUp()
    {
        Singleton<AudioManager>.Instance.StopEffect("移动");
        if (percentage>.35f) 
        {
            _unfinished = false;
            _canSqueeze = false;
        }
        if (!_unfinished)
        {
            Singleton<AudioManager>.Instance.StopEffect("移动");
            Debug.Log("挤牙膏完成");
            _unfinished = false;
        }
        else
        {

        }
    }



}
