/*
 * Runs the tooth scene and its two sub-levels. When toothDB is assigned, enabling the scene plays
 * a sad animation, and the Level panel is shown when that animation completes. AddJigsaw (cold
 * side) and AddFire (hot side, after three fires) each lock their Level button, raise levelcount,
 * play an effect and a tooth animation, and register OnLevel. OnLevel restores the scene and, once
 * both sub-levels count, saves progress and sends the game-over message.
 */
using UnityEngine;
using DragonBones;
using UnityEngine.UI;

public class FoodHealthMouseManager : MonoBehaviour
{
    [SerializeField] private GameObject Level;
    private int jigsawcount;
    private int firecount;
    private int levelcount;
    [SerializeField] UnityArmatureComponent toothDB;
    GameObject coldmouth;
    GameObject heatmouth;
    GameObject _sunlight;
    [SerializeField] ParticleSystem texiao;
    [SerializeField] UnityArmatureComponent texiaoDB;

    void Awake()
    {
        coldmouth = transform.Find("冷口腔背景").gameObject;
        heatmouth = transform.Find("热口腔背景").gameObject;
        _sunlight = transform.Find("太阳").gameObject;
    }
    private void OnEnable()
    {
        // A null toothDB is only looked up on this enable and the intro does not play. An assigned
        // toothDB plays the intro on every enable.
        if (toothDB == null)
        {
            toothDB = transform.Find("牙齿").GetComponent<UnityArmatureComponent>();
        }
        else
        {
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0, delegate ()
            {
                Singleton<AudioManager>.Instance.PlayBGM("遮罩BGM");
                Debug.Log("牙齿说话的语音");
                SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.5f, delegate ()
                {
                    VoiceManager.Instance.PlayVoices("糟糕吃太多甜食，牙齿不舒服");
                });
                toothDB.animation.Play("Sarrow", 1);
                // OnUILevel removes this listener itself, so one intro shows Level once.
                toothDB.AddDBEventListener("complete", OnUILevel);
            });
        }
    }

    void OnUILevel(string type, EventObject eventObject)
    {
        Level.SetActive(true);
        toothDB.RemoveDBEventListener("complete", OnUILevel);
    }

    private void Update()
    {

    }

    public void AddJigsaw()
    {
        jigsawcount++;
        // The threshold is 1, so the first call and every later call pass this check.
        if (jigsawcount >= 1)
        {
            _sunlight.SetActive(true);
            toothDB.gameObject.SetActive(true);
            // Turning off the cold button keeps the finished sub-level from being chosen again
            // from Level.
            Level.transform.Find("冷食品").GetComponent<Button>().interactable = false;
            levelcount++;
            Debug.Log("拼图完成");
            Singleton<AudioManager>.Instance.PlayEffect("闪亮3", false);
            coldmouth.SetActive(false);
            toothDB.animation.Play("Warm", 1);
            toothDB.AddDBEventListener("complete", OnLevel);
            texiao.gameObject.SetActive(true);
            texiao.Play();
            texiaoDB.gameObject.SetActive(true);
            texiaoDB.animation.Play("newAnimation", 0);
        }
    }
    public void AddFire()
    {
        firecount++;
        Singleton<AudioManager>.Instance.PlayEffect("中枪", false);
        // The completion runs 0.7 seconds after the third reported fire, and after each later
        // report as well.
        if (firecount >= 3)
        {
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.7f, delegate
            {
                Level.transform.Find("热食品").GetComponent<Button>().interactable = false;
                levelcount++;
                Singleton<AudioManager>.Instance.PlayEffect("闪亮3", false);
                Debug.Log("灭火完成");
                Singleton<AudioManager>.Instance.StopEffect("火");
                Singleton<AudioManager>.Instance.StopEffect("灭火");
                heatmouth.SetActive(false);
                toothDB.animation.Play("Joy", 1);
                toothDB.AddDBEventListener("complete", OnLevel);
                texiao.gameObject.SetActive(true);
                texiao.Play();
                texiaoDB.gameObject.SetActive(true);
                texiaoDB.animation.Play("newAnimation", 0);
            });
        }
    }

    /// <summary>
    /// Called when the Warm or Joy animation completes. It hides the effects and the sun, and
    /// reopens Level so that the other sub-level can be picked.
    /// </summary>
    void OnLevel(string type, EventObject eventObject)
    {
        texiao.gameObject.SetActive(false);
        texiaoDB.gameObject.SetActive(false);
        _sunlight.SetActive(false);
        toothDB.RemoveDBEventListener("complete", OnLevel);
        Level.SetActive(true);
        // The looping Sarrow is replaced by Happy below when both sub-levels are done.
        toothDB.animation.Play("Sarrow", 0);
        // levelcount is raised once by AddJigsaw and once by the delayed AddFire completion. For
        // example, jigsaw done (1) then fire done (2) reaches this branch on the second OnLevel.
        if (levelcount >= 2)
        {
            // The stored index is only raised. A saved 0 or 1 becomes 2, and a saved 3 stays 3.
            if (PlayerPrefs.GetInt("Levelindex") <= 1)
            {
                Debug.Log("第2关");
                PlayerPrefs.SetInt("Levelindex", 2);
            }
            Singleton<AudioManager>.Instance.PlayBGM("BGM3");
            Debug.Log("完成两个关卡");
            toothDB.animation.Play("Happy", 0);
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(2, delegate
            {
                MessageCenter.DispatchMessage("PLAY_GAMEOVER_ANIM", new MessageEntity("食物健康"));
            });
        }
    }
}
