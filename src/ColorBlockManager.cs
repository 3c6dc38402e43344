/*
 * Runs the level flow of the colour-block game. It shows the score, the level number and a goal
 * figure, listens for score and level-result messages, and wires the return, next and retry
 * buttons. A won level makes the player inactive and plays "Die" on both boss armatures; when
 * bossDB[1] finishes, the next-level panel appears, an ad shows on even levels, and past the last
 * level the level select loads after two seconds. A lost level shows the retry panel. The next
 * button swaps the active level object and resets the score.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DragonBones;
using UnityEngine.SceneManagement;


public class ColorBlockManager : MonoBehaviour
{
    private int fraction,levelindex = 0;

    [SerializeField]
    private GameObject[] Levels;
    [SerializeField]
    private Button nextLevel;
    [SerializeField]
    private Button againLevel;
    [SerializeField]
    private UnityArmatureComponent[] bossDB;
    [SerializeField]
    private Text[] fractionUI;
    [SerializeField]
    private GameObject[] nextUI;

    private bool nextLevelbool = true;

    [SerializeField]
    private Button[] _returnbtns;

    public static bool gamebool = true;

    private void Start()
    {
        MessageCenter.AddMsgListener("OnLevelManager", OnLevel);
        MessageCenter.AddMsgListener("OnAddFractionManager", OnAddFraction);
        VoiceManager.Instance.PlayVoices(new string[] { "拖动色块匹配颜色消灭牙斑菌吧" });
        fractionUI[1].text = (levelindex + 1).ToString();
        // fractionUI[2] shows (levelindex+1)*10+10, which is 20 on the first level and 30 on the
        // second.
        fractionUI[2].text = ((levelindex + 1) * 10 + 10).ToString();



        _returnbtns[0].onClick.AddListener(() => 
        {
            LevelReturnbtns();
        });
        _returnbtns[1].onClick.AddListener(() =>
        {
            LevelReturnbtns();
        });


        nextLevel.onClick.AddListener(() =>
        {

            // Advancing is allowed up to levelindex 8, and the increment then reaches 9, so Levels
            // must hold at least ten entries.
            if (levelindex <= 8) 
            {
                MessageCenter.DispatchMessage("OnSetPlayerActive", new MessageEntity(null, true));
                nextLevelbool = true;
                fraction = 0;
                fractionUI[0].text = fraction.ToString();
                bossDB[0].animation.Play("Idle", 0);
                nextUI[0].SetActive(false);
                bossDB[1].gameObject.SetActive(false);
                Levels[levelindex].SetActive(false);
                levelindex++;
                // gamebool is static and shared. This block runs only when leaving the first level
                // while it is true; it raises the saved progress to at least 4 and dispatches the
                // game-over message.
                if (levelindex == 1 && gamebool) 
                {
                    Singleton<AudioManager>.Instance.PlayBGM("BGM3");
                    if (PlayerPrefs.GetInt("Levelindex") <= 3)
                    {
                        Debug.Log("第4关");
                        PlayerPrefs.SetInt("Levelindex", 4);
                    }
                    Debug.Log("已经完成第一关");
                    MessageCenter.DispatchMessage("PLAY_GAMEOVER_ANIM", new MessageEntity("色块游戏"));
                }
                fractionUI[1].text = (levelindex + 1).ToString();
                fractionUI[2].text = ((levelindex + 1) * 10 + 10).ToString();
                Levels[levelindex].SetActive(true);
                Debug.Log(levelindex);
            }       
        });
        againLevel.onClick.AddListener(() =>
        {
            fraction = 0;
            fractionUI[0].text = fraction.ToString();
            nextUI[1].SetActive(false);
            // Retry sends 1 as OnSetSpeedTarNum and dispatches OnAgainLevelTarNum with no payload.
            MessageCenter.DispatchMessage("OnSetSpeedTarNum", new MessageEntity(null,1));
            MessageCenter.DispatchMessage("OnAgainLevelTarNum", null);
        });
    }

    private void LevelReturnbtns()
    {
        SingletonNormal<SceneMgr>.Instance.LoadNextScene("关卡选择");
    }
    private void OnAddFraction(MessageEntity msgEntity)
    {
        fraction++;
        fractionUI[0].text = fraction.ToString();
        fractionUI[0].transform.DOPunchScale(new Vector3(.2f, .2f, 0), .6f, 10);
    }
    private void OnLevel(MessageEntity msgEntity)
    {
        if ((bool)msgEntity.Value[0]) 
        {
            MessageCenter.DispatchMessage("OnSetPlayerActive", new MessageEntity(null, false));
            bossDB[1].gameObject.SetActive(true);
            bossDB[0].animation.Play("Die", 1);
            bossDB[1].animation.Play("Die", 1);
            bossDB[1].AddDBEventListener(EventObject.COMPLETE, OnLevelUI);   
        }
        else
        {
            nextUI[1].SetActive(true);
            Debug.Log("失败");
        }
    }

    private void OnLevelUI(string type,EventObject eventObject) 
    {
        nextUI[0].SetActive(true);
        if (nextLevelbool) 
        {
            Debug.Log("胜利");
            nextLevelbool = false;
        }
        // levelindex is zero-based, so the ad shows after the 2nd, 4th and later even levels; for
        // example, levelindex 1 gives 2 % 2 == 0.
        if ((levelindex+1)%2 ==0)
        {
            Debug.Log("------色块游戏偶数关卡胜利广告-------");
            Singleton<UI_ShowAd>.Instance.LoadNShow(false);
        }
        // Once a level with levelindex 9 or above is won, the progress message is sent and every
        // message listener is cleared before the scene load.
        if (levelindex >= 9)
        {
            MessageCenter.DispatchMessage("AddLevelindex", new MessageEntity(null, 3));
            Debug.Log("已经完成所有关卡");
            MessageCenter.ClearMsgListener();
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(2, () =>
            {
                SceneManager.LoadSceneAsync("关卡选择");
            });
        } 
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("OnLevelManager", OnLevel);
        MessageCenter.RemoveMsgListener("OnAddFractionManager", OnAddFraction);
    }
    private void Update()
    {
        
    }
}
