/*
 * A confirm button for the brushing step. A press grows it by 0.2 on each axis and plays a click.
 * A release over it removes its collider so it cannot fire again, sends "Step2" to the step
 * diagram, raises the toothpaste message and hides its parent.
 */
using UnityEngine;
using DG.Tweening;

public class BrushTeethOKbtn : MonoBehaviour
{
    private void Update()
    {

    }
    private void OnMouseDown()
    {
        Singleton<AudioManager>.Instance.StopEffect("移动");
        transform.DOScale(transform.localScale + new Vector3(0.2f, 0.2f, 0.2f), 0.1f);
        Singleton<AudioManager>.Instance.PlayEffect("点击音效2", false);
    }
    private void OnMouseUpAsButton()
    {
        Destroy(GetComponent<CircleCollider2D>());
        MessageCenter.DispatchMessage("OnPlayDBStepDiagram", new MessageEntity(null, "Step2"));
        MessageCenter.DispatchMessage("OnToothPasteManager");
        transform.parent.gameObject.SetActive(false);
    }
}
