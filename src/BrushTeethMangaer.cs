/*
 * Swaps the toothpaste object for the oral cavity object once two flags are both set: a local flag
 * raised by the "OnToothPasteManager" message, and the static StepDiagram.stepdiagrambool. The
 * swap waits half a second, and the delayed callback clears both flags before it hides and shows
 * the objects.
 */
using UnityEngine;

public class BrushTeethMangaer : MonoBehaviour
{
    [SerializeField] GameObject _toothpaste;
    [SerializeField] GameObject _oralcavity;
    bool _toothpastebool;
    void Start()
    {
        MessageCenter.AddMsgListener("OnToothPasteManager", OnToothPasteManager);
    }

    private void OnToothPasteManager(MessageEntity msgEntity)
    {
        _toothpastebool = true;
    }

    void Update()
    {
        if (_toothpastebool&&StepDiagram.stepdiagrambool)
        {
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.5f, delegate ()
            {
                _toothpastebool = false;
                StepDiagram.stepdiagrambool = false;
                _toothpaste.SetActive(false);
                _oralcavity.SetActive(true);
            });
        }
    }
    private void OnDestroy()
    {
        // Removes the listener that Start registered, so the message center no longer calls into
        // this component after it is destroyed.
        MessageCenter.RemoveMsgListener("OnToothPasteManager", OnToothPasteManager);
    }
}
