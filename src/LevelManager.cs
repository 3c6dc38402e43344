/*
 * Drives a level-select screen. It reads the unlocked level count from PlayerPrefs, with 1 as the
 * default, loops the idle animation on each unlocked DragonBones icon, and gives each unlocked
 * button, up to five, a handler that loads a scene. While the static Levebool is set, the newest
 * level also plays an unlock animation with a sound. Any icon's completion event sets every
 * unlocked icon back to looping idle.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    [SerializeField]
    UnityArmatureComponent[] Leve;
    [SerializeField]
    Button[] _btnLv;
    /// <summary>
    /// Static, so it keeps its value across scene loads; nothing in this class clears it, so Unlock
    /// plays each time this scene starts.
    /// </summary>
    public static bool Levebool=true;
    public int Levelindex;

    void Start()
    {
        // GetInt returns 0 for a missing key, so the first run stores 1 and level one is always
        // open.
        if (PlayerPrefs.GetInt("Levelindex")==0)
        {
            PlayerPrefs.SetInt("Levelindex",1);
        }
        MessageCenter.AddMsgListener("AddLevelindex",AddLevelindex);
        Levelindex = PlayerPrefs.GetInt("Levelindex");
        // i is one-based, so Leve must hold at least Levelindex entries.
        for (int i = 1; i <= Levelindex; i++)
        {
            Leve[i-1].animation.Play("Idle", 0);
            Leve[i-1].AddDBEventListener("complete", LeveDB);
        }
        if (Levebool)
        {
            Singleton<AudioManager>.Instance.PlayEffect("关卡解锁瞬间");
            // Levelindex-1 is the highest unlocked icon; for example, 3 plays Unlock on Leve[2].
            Leve[Levelindex-1].animation.Play("Unlock",1);
        }
        // Locked levels get no listener, so this script does nothing when their buttons are
        // clicked.
        if (Levelindex>=1)
        {
            _btnLv[0].onClick.AddListener(() => {
            Singleton<AudioManager>.Instance.PlayEffect("点击关卡");
            Debug.Log("进入第一关");
            Leve[0].animation.Play("Idle", 1);
                SceneMgr.Instance.LoadNextScene("食物健康");
            });
        }
        if (Levelindex >= 2)
        {
            _btnLv[1].onClick.AddListener(() => {
                Singleton<AudioManager>.Instance.PlayEffect("点击关卡");
                Debug.Log("进入第二关");
                Leve[1].animation.Play("Unlock", 1);
                SceneMgr.Instance.LoadNextScene("刷牙游戏");
            });
        }
        if (Levelindex >= 3)
        {
            _btnLv[2].onClick.AddListener(() => {
                Singleton<AudioManager>.Instance.PlayEffect("点击关卡");
                Debug.Log("进入第三关");
                Leve[2].animation.Play("Unlock", 1);
                SceneMgr.Instance.LoadNextScene("色块游戏");
            });
        }
        if (Levelindex >= 4)
        {
            _btnLv[3].onClick.AddListener(() => {
                Singleton<AudioManager>.Instance.PlayEffect("点击关卡");
                Debug.Log("进入第四关");
                Leve[3].animation.Play("Unlock", 1);
                SceneMgr.Instance.LoadNextScene("牙医游戏");
            });
        }
        if (Levelindex>=5)
        {
            _btnLv[4].onClick.AddListener(() => {
                Singleton<AudioManager>.Instance.PlayEffect("点击关卡");
                Debug.Log("进入第五关");
                Leve[4].animation.Play("Unlock", 1);
                SceneMgr.Instance.LoadNextScene("牙齿美容");
            });
        }
    }
    void AddLevelindex(MessageEntity msgEntity)
    {       
        if (Levelindex <= (int)msgEntity.Value[0])
        {
        }
    }
    void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("AddLevelindex", AddLevelindex);
    }
    void LeveDB(string type, EventObject eventObject)
    {
        // Called after any registered icon finishes a one-shot animation, such as Unlock, and puts
        // every unlocked icon back into its looping idle.
        for (int i = 1; i <= Levelindex; i++)
        {
            Leve[i - 1].animation.Play("Idle", 0);
        }
    }
    void Update()
    {

    }
}
