/*
 * Makes a character react to a click. A click at or above world height -2.5 plays a greeting voice
 * and animation, and a lower click plays a laugh. When the one-shot animation completes, the
 * character goes back to a looping idle.
 */
using DragonBones;
using UnityEngine;

public class LeveManagerPlayer : MonoBehaviour
{
    private UnityArmatureComponent _playerDB;
    void Start()
    {
        _playerDB = transform.GetChild(0).GetComponent<UnityArmatureComponent>();
    }

    void Update()
    {
        
    }

    private void OnMouseDown()
    {
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y>=-2.5)
        {
            VoiceManager.Instance.PlayVoices(new string[] { "入口_大家好我是大宝" });
            _playerDB.animation.Play("Greet", 1);
        }
        else
        {
            VoiceManager.Instance.PlayVoices(new string[] { "大宝笑声" });
            _playerDB.animation.Play("Laugh", 1);
        }
         _playerDB.AddDBEventListener(EventObject.COMPLETE,OnIdle);
    }

    private void OnIdle(string type, EventObject eventObject)
    {
        // The listener removes itself before starting Idle with a play count of 0, which loops it,
        // so the loop's own completions do not call this again.
        _playerDB.RemoveDBEventListener(EventObject.COMPLETE, OnIdle);
        _playerDB.animation.Play("Idle", 0);
    }
}
