/*
 * Runs the tooth-fixing level as a step machine driven by counting "OnAddToothFill" messages from
 * the tools. At set counts it plays a sparkle, and after a delay it shows the next step diagram,
 * hides the finished tool and stores the step number. Update waits for
 * StepDiagram.stepdiagrambool, clears it, and then raises the left hand and enables the tool for
 * the stored step. At the final count it stores level progress and asks for the game-over
 * animation.
 */
using UnityEngine;
using DG.Tweening;
using DragonBones;//龙骨动画

/// <summary>
/// 补补牙齿游戏
/// </summary>
public class DentalGamesFillTooth : MonoBehaviour
{
    [SerializeField]
    private GameObject _drillers, _needle, _fillers, _clips,
        _gear,//钻牙、麻醉小孔、补牙洞、拔牙小孔、齿轮
        _tray;//牙盘
    [SerializeField]
    private GameObject[] _tips;//提示
    [SerializeField]
    private GameObject[] _niceteeth;//牙齿
    /// <summary>
    /// Counts every progress message this level receives.
    /// </summary>
    private int _toothscount;//牙齿数量计数器
    private int _needlecount;//麻醉针计数器
    
    [SerializeField]
    private ParticleSystem[] _texiaos;//特效

    /// <summary>
    /// The step whose setup Update performs the next time the diagram flag is set.
    /// </summary>
    private int _stepdiagram;

    private void Start()
    {
        VoiceManager.Instance.PlayVoices("牙齿生病了就要去牙医诊所");//语音

        MessageCenter.AddMsgListener("OnAddToothFill", OnAddToothFill);

        Tips_Touch.Instance.ShowChildObjectClick(_tips[4], 1.5f);
        Tips_Touch.Instance.ShowChildObjectClick(_tips[5], 1.5f);

        _stepdiagram = 1; 
        MessageCenter.DispatchMessage("OnPlayDBStepDiagram", new MessageEntity(null, "Step1"));
    }


    void Update()
    {
        // The flag is cleared before the switch, so each time it is set causes exactly one step
        // setup.
        if (StepDiagram.stepdiagrambool)
        {
            StepDiagram.stepdiagrambool = false;
            switch (_stepdiagram)
            {
                // Step 1 only raises the hand and enables no tool.
                case 1:
                    Singleton<DentalGamesLeftHand>.Instance.UpMove();
                   
                    break;
                case 2:
                    Singleton<DentalGamesLeftHand>.Instance.UpMove();
                    _needle.SetActive(true);

                    break;
                case 3:
                    Singleton<DentalGamesLeftHand>.Instance.UpMove();
                   
                    _fillers.SetActive(true);

                    break;
                case 4:
                    Singleton<DentalGamesLeftHand>.Instance.UpMove();
                    _clips.SetActive(true);

                    break;
                case 5:
                    _tray.SetActive(true);//牙盘

                    // The tray slides in to x -7.38 over 0.5 seconds, and two replacement teeth
                    // are shown.
                    _tray.transform.DOMoveX(-7.38f, 0.5f);
                    _niceteeth[0].SetActive(true);
                    _niceteeth[1].SetActive(true);

                    break;

                default:
                    break;
            }
        }

    }

    void OnAddToothFill(MessageEntity msgEntity)
    {
        _toothscount++;
       
        // Equality tests work because the count rises by one per message, so each threshold is
        // passed exactly once.
        if (_toothscount == 2)//第一次破损
        {
            Singleton<AudioManager>.Instance.StopEffect("激光");
            _texiaos[1].Play();
            Singleton<AudioManager>.Instance.PlayEffect("闪亮1");

            // The 1-second delay lets the sparkle play before the diagram changes and the drill is
            // hidden.
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1f,()=> { 
            MessageCenter.DispatchMessage("OnPlayDBStepDiagram", new MessageEntity(null, "Step2"));
            Tips_Touch.Instance.ShowChildObjectClick(_tips[0], 1.5f);
            Tips_Touch.Instance.ShowChildObjectClick(_tips[1], 1.5f);
            _drillers.SetActive(false);
            _stepdiagram = 2;
            });
            
        }
        if (_toothscount == 4)//第二次破损
        {
            _texiaos[1].Play();
            Singleton<AudioManager>.Instance.PlayEffect("闪亮1");

            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1f, () => {
                MessageCenter.DispatchMessage("OnPlayDBStepDiagram", new MessageEntity(null, "Step3"));
                Tips_Touch.Instance.ShowChildObjectClick(_tips[0], 1.5f);
                Tips_Touch.Instance.ShowChildObjectClick(_tips[1], 1.5f);
            _needle.SetActive(false);
            _stepdiagram = 3;
        });
            
        }
        if (_toothscount == 8)//第三次破损
        {
            Singleton<AudioManager>.Instance.StopEffect("抹平");
            _texiaos[1].Play();
            Singleton<AudioManager>.Instance.PlayEffect("闪亮1");

            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1f, () => {
                MessageCenter.DispatchMessage("OnPlayDBStepDiagram", new MessageEntity(null, "Step4"));
                Tips_Touch.Instance.ShowChildObjectClick(_tips[2], 1.5f);
                Tips_Touch.Instance.ShowChildObjectClick(_tips[3], 1.5f);
                _fillers.SetActive(false);
                _stepdiagram = 4;
            });

        }
    
        if (_toothscount == 10)
        {
        
            // This step waits 2 seconds instead of 1 and plays no sparkle.
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(2f, () => {
                MessageCenter.DispatchMessage("OnPlayDBStepDiagram", new MessageEntity(null, "Step5"));
                _clips.SetActive(false);
                _stepdiagram = 5;
            });
        }
       

        if (_toothscount == 12)//换牙齿出现齿轮
        {
            // The tray slides further out to x -17.38 and the gear appears for the final task.
            _tray.transform.DOMoveX(-17.38f, 1f);
            _gear.SetActive(true);
        }



        if (_toothscount == 13)//汇报 完成
        {
            MessageCenter.RemoveMsgListener("OnAddDrillersFill", OnAddToothFill);
        }
        if (_toothscount == 14)//完成
        {
            // Progress is raised to 5 only when the stored value is 4 or lower, so a higher value
            // is never lowered. A missing key reads as 0 and becomes 5.
            if (PlayerPrefs.GetInt("Levelindex") <= 4)
            {
                Debug.Log("第5关");
                PlayerPrefs.SetInt("Levelindex", 5);
            }
            Singleton<AudioManager>.Instance.PlayEffect("闪亮2");
            _texiaos[0].Play();
            // The game-over animation starts 2 seconds after the finishing sparkle and sound.
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(2f,()=> {
                MessageCenter.DispatchMessage("PLAY_GAMEOVER_ANIM", new MessageEntity("牙医游戏"));
            });
        }

        Debug.Log(_toothscount);
    }

    void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("OnAddToothFill", OnAddToothFill);
    }

}
