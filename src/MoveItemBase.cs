/*
 * Lets a sprite be dragged with the mouse and dropped into place. Trigger colliders tagged Point
 * whose name's seventh character matches this object's are counted in PosCount. If four or more
 * overlap on release, the item snaps under ItemPos, locks, scales back and dispatches
 * FINISH_ONE_ITEM. Any other release tweens it back to its starting position and scale.
 */
using UnityEngine;
using DG.Tweening;

public class MoveItemBase : MonoBehaviour {

    protected bool IsTrue;
    protected bool IsCanMove;
    protected Vector3 StartPos;
    protected Vector3 OriginScale;
    protected int PosCount;
    protected Tweener Tweener;
    protected Transform ItemParent;
    protected int OriginSortingOrder;        //记录原来的小人图层

    public Vector3 Offest;
    public Transform ItemPos;
	// Use this for initialization
	protected virtual void Start () {
        if (GetComponent<SpriteRenderer>() != null)
        {
            OriginSortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
        }
        // StartPos and OriginScale are captured once here, so a wrong drop always returns the item
        // to where it began.
        IsCanMove = true;
        StartPos = transform.position;
        OriginScale = transform.localScale;
    }

    protected virtual void OnMouseDrag()
    {
        if (IsCanMove)
        {
            // Raised sorting order keeps the dragged piece above others; it is restored in
            // Complete, or when a wrong drop sends the piece back.
            GetComponent<SpriteRenderer>().sortingOrder = 10;
            Vector3 temp = Camera.main.ScreenToWorldPoint(Input.mousePosition) + Offest;
            transform.position = new Vector3(temp.x, temp.y, 0);
            // The scale-up tween restarts every drag frame and is kept in Tweener, which OnMouseUp
            // chains onto after a correct drop.
            Tweener = transform.DOScale(OriginScale + new Vector3(0.2f, 0.2f, 0.2f) , 0.1f);
        }
    }

    protected virtual void OnMouseUp()
    {
        if (IsTrue && IsCanMove && PosCount >= 4)
        {
            IsCanMove = false;
            // Recover runs when the last scale-up tween finishes, and Complete runs after the
            // scale-down, so the finish message follows both tweens.
            Tweener.OnComplete(Recover);
            if (ItemParent != null)
            {
                transform.SetParent(ItemParent);
                // Zeroing the local position puts the item exactly on ItemPos.
                transform.localPosition = Vector3.zero;
            }
        }
        else if(IsCanMove)
        {
            Debug.Log("安装错误");
            GetComponent<SpriteRenderer>().sortingOrder = OriginSortingOrder;
            Tweener = transform.DOScale(OriginScale, 0.3f);
            Tweener = transform.DOMove(StartPos, 0.5f);
        }
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Point"))
        {
            // Index 6 is the seventh character, so both names must be at least seven characters
            // long or this throws.
            if (collision.gameObject.name[6] == this.name[6])
            {
                PosCount++;
                IsTrue = true;
                if (PosCount >= 4)
                {
                    ItemParent = ItemPos;
                }
            }
        }
    }

    protected virtual void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Point"))
        {
            if (collision.gameObject.name[6] == this.name[6])
            {
                PosCount--;
                // The piece stays placed while it still overlaps four matching points.
                IsTrue = PosCount > 0;
                if (PosCount < 4)
                {
                    ItemParent = null;
                }
            }
        }
    }
    protected virtual void Recover()
    {
        Tweener = transform.DOScale(OriginScale, 0.3f);
        Tweener.OnComplete(Complete);
    }

    protected virtual void Complete()
    {
        GetComponent<SpriteRenderer>().sortingOrder = OriginSortingOrder;
        MessageCenter.DispatchMessage("FINISH_ONE_ITEM", null);
        Debug.Log(gameObject.name);
    }
}
