/*
 * Drags a healthy tooth using MoveItemBase's movement. Within 0.5 units of its target point, it
 * stops moving, becomes a child of the point, tweens to local (0.3, 0.3) at scale 1, and sends
 * OnAddToothFill. Hint children named 提示 are removed from the tooth and the target as the player
 * interacts.
 */
using DG.Tweening;
using UnityEngine;

public class DentalGamesNiceTeeth : MoveItemBase
{
    [SerializeField] private GameObject _teethpoint;

    Tweener tweener;


    private void OnEnable() 
    {
        Tips_Touch.Instance.ShowChildObjectClick(gameObject, 1.5f);

        if (_teethpoint.transform.Find("提示") != null)
        {
            Destroy(_teethpoint.transform.Find("提示").gameObject);
        }
    }


    private void OnMouseDown()
    {
        Tips_Touch.Instance.ShowChildObjectClick(_teethpoint, 1.5f);
        Debug.Log("拿起好牙");

        if (transform.Find("提示") != null)
        {
            Destroy(transform.Find("提示").gameObject);
        }
    }

    protected override void OnMouseUp()
    {
        // StartPos.x is overwritten with −7.4 on every release, before the base handler runs.
        StartPos.x = -7.4f;

        base.OnMouseUp();

        if (_teethpoint.transform.Find("提示") != null)
        {
            Destroy(_teethpoint.transform.Find("提示").gameObject);
        }

    }

    private void OnMouseUpAsButton()
    {
        Debug.Log("放开好牙");
    }

    protected override void OnMouseDrag()
    {
        base.OnMouseDrag();

        // The snap check runs after the base drag. Clearing IsCanMove stops the snap and the
        // message from repeating on later drag events.
        if (IsCanMove)
        {
            float d = Vector3.Distance(transform.position, _teethpoint.transform.position);

            if (d < 0.5f)
            {
                Debug.Log("开始装牙");
                AudioManager.Instance.PlayEffect("点击音效1", false);

                IsCanMove = false;
                transform.parent = _teethpoint.transform;
                // tweener ends up holding only the scale tween; the move tween runs without a
                // reference.
                tweener = transform.DOLocalMove(new Vector3(0.3f, 0.3f, 0), 0.5f);
                tweener = transform.DOScale(1, 0.5f);

                MessageCenter.DispatchMessage("OnAddToothFill", null);
            }
        }
    }
}
