/*
 * A dragged finder that looks for the quilt and the sunlight. While it is dragged, it follows the
 * mouse at depth 30 and sets quiltbool or sunbool when it comes within 0.5 units of that object. A
 * later press on the finder collects whichever targets are flagged: each shrinks, moves to points
 * child 7 or 8 and is counted. Two finds hide both targets 2 seconds later, show the quilt jigsaw
 * and hide the finder.
 */
using UnityEngine;
using DG.Tweening;
using DragonBones;

public class FoodHeathMaskMove : MonoBehaviour
{
    [SerializeField] GameObject quilt;//被子
    [SerializeField] GameObject quiltJigsaw;
    [SerializeField] GameObject sunlight;//太阳光
    [SerializeField] GameObject sunlightJigsaw;
    [SerializeField] GameObject _points;
    Tweener _tweener;
    int _jigsawcount;

    bool quiltbool;
    bool sunbool;
    bool quiltfound;
    bool sunfound;
    /// <summary>
    /// This hides the quilt and sets the sunlight flag, so the next press on the finder collects
    /// the sunlight without a drag. SetSunlight does the reverse.
    /// </summary>
    public void SetQuilt()
    {
        sunbool = true;
        quiltbool = false;
        quilt.SetActive(false);
    }
    public void SetSunlight()
    {
        quiltbool = true;
        sunbool = false;
        sunlight.SetActive(false);
    }

    private void OnMouseDrag()
    {
        Vector3 target = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 30);
        Vector3 pos = Camera.main.ScreenToWorldPoint(target);
        transform.position = pos;
        if (Vector3.Distance(quilt.transform.position, pos) < 0.5f)
        {
            quiltbool = true;

        }
        else
        {
            quiltbool = false;
        }
        if (Vector3.Distance(sunlight.transform.position, pos) < 0.5f)
        {
            sunbool = true;
        }
        else
        {
            sunbool = false;
        }

    }
    /// <summary>
    /// The flags come from the last drag, so releasing the finder over the quilt and then pressing
    /// it again is what collects the quilt.
    /// </summary>
    private void OnMouseDown()
    {
        // Each of quiltfound and sunfound stops its object from being counted twice.
        if (!quiltfound && quiltbool)
        {
            Debug.Log("找到被子");
            Singleton<AudioManager>.Instance.PlayEffect("通用动作1", false);
            quilt.transform.GetComponent<SpriteRenderer>().sortingOrder = 30;
            _tweener = quilt.transform.DOScale(0.5f, 1f);
            _tweener = quilt.transform.DOMove(_points.transform.GetChild(7).position, 1, false);
            AddJigsawCount();
            quiltfound = true;
        }
        if (!sunfound && sunbool)
        {
            Debug.Log("找到太阳");
            Singleton<AudioManager>.Instance.PlayEffect("通用动作1", false);
            // The sunlight is an armature, so its draw order is set on UnityArmatureComponent
            // rather than on a SpriteRenderer.
            sunlight.transform.GetComponent<UnityArmatureComponent>().sortingOrder = 30;
            _tweener = sunlight.transform.DOScale(0.2f, 1f);
            _tweener = sunlight.transform.DOMove(_points.transform.GetChild(8).position, 1, false);
            AddJigsawCount();
            sunfound = true;
        }

    }

    void AddJigsawCount()
    {
        _jigsawcount++;
        // Each target is counted at most once because of the found flags, so the count reaches 2
        // only when both have been collected.
        if (_jigsawcount >= 2)
        {
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(2, delegate
            {
                quilt.SetActive(false);
                sunlight.SetActive(false);
                quiltJigsaw.SetActive(true);
                gameObject.SetActive(false);

            });
        }
    }
}
