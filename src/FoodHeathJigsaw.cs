/*
 * A jigsaw piece. Start records the position the piece starts at as its solved spot. OnStart
 * stores a slot index, and 0.7 seconds later the piece tweens into that child of point at scale
 * 0.7. Dragging an unlocked piece raises it, shows its tip and follows the mouse. Within 1 unit of
 * the solved spot it locks, snaps home, punches its scale and reports to FoodHeathJigsawManager.
 * Releasing an unlocked piece sends it back to its slot.
 */
using UnityEngine;
using DG.Tweening;

public class FoodHeathJigsaw : MonoBehaviour
{
    public int selfindex;
    [SerializeField] GameObject point;
    [SerializeField] GameObject tips;
    Vector2[] target;
    Vector3 self;
    Tweener tweener;
    bool isactive;
    private void Start()
    {
        isactive = true;
        self = this.transform.position;
    }
    public void OnStart(int posindex)
    {
        selfindex = posindex;
        Invoke("OnMove", 0.7f);
    }
    void OnMove()
    {
        tweener = transform.DOMove(point.transform.GetChild(selfindex).position, 0.5f, false);
        // Both tweens run together, and only the scale tween is kept in tweener.
        tweener = transform.DOScale(0.7f, 0.5f);
    }
    private void OnMouseDown()
    {
        Debug.Log("点击拼图");
    }
    private void OnMouseDrag()
    {
        if (isactive)
        {
            // Order 25 draws the dragged piece above placed pieces, which drop to 24 in
            // OnComplete.
            transform.GetComponent<SpriteRenderer>().sortingOrder = 25;
            // The object name must parse as an integer starting at 1, so piece "3" shows tip child
            // 2. A non-numeric name makes int.Parse throw.
            int index = int.Parse(gameObject.name) - 1;
            tips.transform.GetChild(index).gameObject.SetActive(true);
            tweener = transform.DOScale(1.2f, 0.5f);
            Vector3 target = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
            Vector3 pos = Camera.main.ScreenToWorldPoint(target);
            transform.position = pos;
            // Clearing isactive first means later drag and release events ignore the piece, so it
            // reports completion only once.
            if (Vector3.Distance(self, pos) < 1)
            {
                isactive = false;
                tweener = transform.DOMove(self, 0.1f, false);
                tweener = transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0), 0.5f, 10, 1);
                tweener.OnComplete(OnComplete);
            }
        }
    }
    /// <summary>
    /// Runs when the punch tween ends. Reporting two parents up moves the manager's count forward
    /// and may release the next batch.
    /// </summary>
    private void OnComplete()
    {
        Debug.Log("完成一个拼图");
        Singleton<AudioManager>.Instance.PlayEffect("其他物品1", false);
        transform.GetComponent<SpriteRenderer>().sortingOrder = 24;
        tweener = transform.DOScale(1, 0.2f);
        transform.parent.parent.GetComponent<FoodHeathJigsawManager>().AddCompletecount();
    }
    private void OnMouseUp()
    {
        if (isactive)
        {
            Singleton<AudioManager>.Instance.PlayEffect("其他物品2", false);
            Debug.Log("放开拼图");
            int index = int.Parse(gameObject.name) - 1;
            tips.transform.GetChild(index).gameObject.SetActive(false);
            OnMove();
            tweener = transform.DOScale(0.7f, 0.5f);
        }
    }
    private void Update()
    {

    }
}
