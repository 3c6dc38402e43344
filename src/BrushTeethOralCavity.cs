/*
 * Drives the mouth armature through its brushing stages (open, idle, closed for brushing, then a
 * final wash) and, at the end, records level progress and ends the game. OnEnable schedules OnOpen
 * a hundredth of a second later; OnOpen plays "Open" once and then loops "Idle" through a one-shot
 * COMPLETE listener. Onbrushteeth, called by the tweezers script, hides the tweezers and closes
 * the mouth. After "CloseMouth" finishes, the blot shows, and half a second later the brush and
 * the progress object appear. OnWashMouth plays "WashMouth", and its completion runs OnIdle2,
 * which plays effects and dispatches the game-over message three seconds later.
 */
using UnityEngine;
using DragonBones;

public class BrushTeethOralCavity : MonoBehaviour
{
    private void Start()
    {
        _oralcavityDB = transform.Find("口腔").GetComponent<UnityArmatureComponent>();
        _tweezers = transform.Find("夹菜渣").gameObject;
        _brushteeth = transform.Find("刷牙").transform.Find("刷牙").gameObject;
    }

    //口腔打开动画播放后播放闭合
    public void OnWashMouth()
    {
        _oralcavityDB.animation.Play("WashMouth", 1);
        _oralcavityDB.AddDBEventListener(EventObject.COMPLETE, OnIdle2);
    }

    //销毁水
    public void DestroyBlot() 
    {
        Destroy(_blot);
    }

    //让口腔恢复循环
    private void OnIdle2(string type, EventObject eventObject)
    {
        // The saved level value only rises: a stored value of 2 or less becomes 3, while 3 or
        // above is left alone.
        if (PlayerPrefs.GetInt("Levelindex") <= 2)
        {
            Debug.Log("第3关");
            PlayerPrefs.SetInt("Levelindex", 3);
        }

        Debug.Log("刷牙完成  播放闪亮粒子");
        Singleton<AudioManager>.Instance.PlayEffect("闪亮2", false);
        VoiceManager.Instance.PlayVoices(new string[] { "太棒了牙齿刷得白花花的" });
        _texiao.Play();
        _oralcavityDB.animation.Play("IdleClose", 0);
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(3, () => { MessageCenter.DispatchMessage("PLAY_GAMEOVER_ANIM", new MessageEntity("刷牙游戏")); });
    }

    //接触刷牙关闭口腔
    public void Onbrushteeth()
    {
        _oralcavityDB.animation.Play("CloseMouth", 1);
        _tweezers.SetActive(false);
        _oralcavityDB.AddDBEventListener(EventObject.COMPLETE, OnCloseMouth);
    }
   
    private void OnCloseMouth(string type, EventObject eventObject)
    {
        _blot.SetActive(true);
        _oralcavityDB.animation.Play("IdleClose", 0);
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(.5f, () =>
        {
            _brushteeth.SetActive(true);
            _schedule.SetActive(true);
        });
        _oralcavityDB.RemoveDBEventListener(EventObject.COMPLETE, OnCloseMouth);
    }

    private UnityArmatureComponent _oralcavityDB;

    private GameObject _tweezers;

    private GameObject _brushteeth;

    [SerializeField]
    private ParticleSystem _texiao;

    [SerializeField]
    private GameObject _blot;

    [SerializeField]
    private GameObject _schedule;

    private void OnEnable()
    {
        if (_oralcavityDB == null)
        {
            // OnEnable runs before Start on first activation, so the armature is looked up here as
            // well, and Start then repeats the lookup.
            _oralcavityDB = transform.Find("口腔").GetComponent<UnityArmatureComponent>();
        }
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(.01f, OnOpen);
    }

    private void OnOpen()
    {
        _oralcavityDB.animation.Play("Open", 1);
        _oralcavityDB.AddDBEventListener(EventObject.COMPLETE, OnIdle);
    }

    private void OnIdle(string type, EventObject eventObject)
    {
        _oralcavityDB.animation.Play("Idle", 0);
        _oralcavityDB.RemoveDBEventListener(EventObject.COMPLETE, OnIdle);
    }

    // Update is called once per frame
    private void Update()
    {

    }
}
