/*
 * Runs the three stages of the dental beauty level by counting OnBrokenTeethManager messages and
 * reacting to the step diagram. Three messages switch to step 2 and slide the tray away. Six
 * messages end the filling stage, stop the laser sound and switch to step 3. Whenever
 * StepDiagram.stepdiagrambool is raised, Update clears it and brings in the props for the current
 * stage: the tray with a finger hint, the laser, or the correction teeth with the tray.
 */
using DG.Tweening;
using UnityEngine;

public class DentalBeautyManager : MonoBehaviour
{
    [SerializeField]
    private GameObject _laser, _gear, _Toothfilling, _Correctteeth, _tray, _brokenpoint,_correct;

    /// <summary>
    /// _brokenteeth counts messages, not teeth. A broken tooth sends one when it snaps into place
    /// and one when the laser lowers it.
    /// </summary>
    private int _brokenteeth, _stepdiagram;

    #region Unity回调
    // Start is called before the first frame update
    void Start()
    {
        VoiceManager.Instance.PlayVoices("牙齿还可以美容哦，窟牙和牙齿美白都是牙齿美容项目");

        MessageCenter.DispatchMessage("OnPlayDBStepDiagram", new MessageEntity(null, new object[] { "Step1" }));
        _Toothfilling.SetActive(true);
        _Correctteeth.SetActive(false);
        MessageCenter.AddMsgListener("OnBrokenTeethManager", OnBrokenTeethManager);
        MessageCenter.AddMsgListener("OnGearManager", OnGearManager);
        _stepdiagram = 1;
    }

    /// <summary>
    /// Sent when a brace is fitted; moves the tray out and shows the gear.
    /// </summary>
    private void OnGearManager(MessageEntity msgEntity)
    {
        _tray.transform.DOMoveX(-17, 1f);
        _gear.SetActive(true);

    }

    private void OnBrokenTeethManager(MessageEntity msgEntity)
    {
        _brokenteeth++;
        Debug.Log(_brokenteeth);
        AudioManager.Instance.PlayEffect("点击音效2",false);

        // Exact equality means each threshold fires once, and counts beyond 6 change nothing.
        if (_brokenteeth == 3)
        {
            _stepdiagram = 2;
            MessageCenter.DispatchMessage("OnPlayDBStepDiagram", new MessageEntity(null, new object[] { "Step2" }));
            _tray.transform.DOMoveX(-17, 1f);
        }

        if (_brokenteeth == 6)
        {
            _stepdiagram = 3;
            AudioManager.Instance.StopEffect("激光");
            MessageCenter.DispatchMessage("OnPlayDBStepDiagram", new MessageEntity(null, new object[] { "Step3" }));
            Debug.Log("修复完成");
            _Toothfilling.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("OnBrokenTeethManager", OnBrokenTeethManager);
        MessageCenter.RemoveMsgListener("OnGearManager", OnGearManager);
    }

    void Update()
    {
        if (StepDiagram.stepdiagrambool)
        {
            // Clearing the shared flag first means each raise is handled only once.
            StepDiagram.stepdiagrambool = false;

            switch (_stepdiagram)
            {
                case 1:
                    _tray.transform.DOMoveX(-7, 0.5f);
                    SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.7f, () =>
                    {
                        // The finger appears 0.7 s after the 0.5 s tray tween begins, placed 0.8
                        // right of and 0.3 below the target point.
                        Finger_Tips.Instance.ShowFinger(_brokenpoint.transform.position - new Vector3(-0.8f, 0.3f, 0),1.5f);
                    });
                    break;
                case 2:
                    _laser.transform.DOMoveY(-3.31f, 0.5f);
                    break;
                case 3:
                    _Correctteeth.SetActive(true);
                    _correct.SetActive(true);
                    _tray.transform.DOMoveX(-7, 0.5f);
                    break;
                default: break;
            }
        }
    }
    #endregion
}
