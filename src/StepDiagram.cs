/*
 * Shows a step-diagram panel on request. The OnPlayDBStepDiagram message carries an animation
 * name; the panel tweens down to y 0 and, half a second later, plays that animation once. It
 * tweens back up to y 10 when the animation completes or when the player clicks while inputbool is
 * set. The static flags show whether a click can dismiss it (inputbool) and whether it has been
 * dismissed (stepdiagrambool).
 */
using UnityEngine;
using DG.Tweening;
using DragonBones;

public class StepDiagram : MonoBehaviour {

    public static bool stepdiagrambool = false;

    public static bool inputbool = false;

    private UnityArmatureComponent _stepdiagram;

    private void Awake()
    {
        MessageCenter.AddMsgListener("OnPlayDBStepDiagram", OnPlayDBStepDiagram);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("OnPlayDBStepDiagram", OnPlayDBStepDiagram);
    }

    private void OnPlayDBStepDiagram(MessageEntity msgEntity)
    {
        DownTweening(0);
        // inputbool turns on only after this delay, so clicks during the descent do not dismiss
        // the panel.
        WaitToDoSomething.Instance.WaitForTimeToDo(0.5f, () => 
        {
            PlayDragonBones((string)msgEntity.Value[0]);
            stepdiagrambool = false;
            inputbool = true;
        });
    }

    public void PlayDragonBones(string name) 
    {
        // Looked up again on every play; UpTweening and Update use _stepdiagram, so a play must
        // come before them.
        _stepdiagram = transform.GetChild(0).gameObject.GetComponent<UnityArmatureComponent>();
        _stepdiagram.animation.Play(name, 1);
        _stepdiagram.AddDBEventListener(EventObject.COMPLETE,OnUpTweening);
    }

    private void OnUpTweening(string type, EventObject eventObject) 
    {
        // Clearing inputbool here stops a click in Update from raising the panel a second time.
        inputbool = false;
        stepdiagrambool = true;
        UpTweening();
    }

    public void DownTweening(float y) 
    {
        Debug.Log("步骤图向下");
        Singleton<AudioManager>.Instance.PlayEffect("其他物品2");
        transform.DOMoveY(y, 0.7f).SetEase(Ease.OutBack);
    }

    public void UpTweening() 
    {
        Debug.Log("步骤图向上");
        _stepdiagram.RemoveDBEventListener(EventObject.COMPLETE, OnUpTweening);
        transform.DOMoveY(10, 0.5f);
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0)&&inputbool)
        {
            inputbool = false;
            _stepdiagram.RemoveDBEventListener(EventObject.COMPLETE, OnUpTweening);
            stepdiagrambool = true;
            UpTweening();
        }
    }
}
