/*
 * Shows touch hints from one singleton object: a finger sprite, a reusable arrow animation placed
 * and turned by move direction, or any number of cloned arrows for click prompts. Show and
 * ShowClick reuse animationTip in place, so only one such hint is visible at a time;
 * ShowChildObjectClick and ShowClicksOnPos make copies instead. Copies from ShowClicksOnPos are
 * parented under this object and recorded in _tipList, so CloseOneTip can find one by name and
 * CloseAllClickTips can destroy them. Close only hides the finger and the reusable arrow.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tips_Touch : Singleton<Tips_Touch> {

    public GameObject objFinger;
    /// <summary>
    /// The template for every arrow hint; the clones copy its current sprite, colour and
    /// animations.
    /// </summary>
    public Animation animationTip;
    public Sprite spArrow;
    public Sprite spRotateArrow;
    /// <summary>
    /// 点击提示物体List
    /// </summary>
    private List<GameObject> _tipList = new List<GameObject>();

    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ShowFinger(Vector2 pos,float angle) 
    {
        objFinger.gameObject.SetActive(true);
        // The root is placed one unit right of pos and one unit down; for example, (2,3) becomes
        // (3,2). Only objFinger takes the angle, and the root stays upright.
        transform.position = pos + new Vector2(1, -1);
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        objFinger.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    public void Show(Vector2 pos, MoveType type)
    {
        // The arrow is reset to the root's origin and the plain arrow sprite before the switch, so
        // rotation or the rotate sprite from an earlier call does not carry over.
        animationTip.gameObject.SetActive(true);
        transform.position = pos;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        animationTip.transform.localPosition = Vector3.zero;
        animationTip.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        animationTip.transform.GetComponent<SpriteRenderer>().sprite = spArrow;
        // Direction comes from turning the whole root about z: down is 0, left -90, right 90, up
        // 180, and the diagonals ±45. rotateLeft instead turns 180 about y, which mirrors the
        // rotate arrow. A type with no case leaves the arrow visible with no animation started.
        switch (type)
        {
            case MoveType.left:
                animationTip.Play("提示移动");
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
                break;
            case MoveType.right:
                animationTip.Play("提示移动");
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                break;
            case MoveType.up:
                animationTip.Play("提示移动");
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
                break;
            case MoveType.down:
                animationTip.Play("提示移动");
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                break;
            case MoveType.rotateLeft:
                animationTip.Play("提示旋转");
                animationTip.transform.GetComponent<SpriteRenderer>().sprite = spRotateArrow;
                transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                break;
            case MoveType.rotateRight:
                animationTip.Play("提示旋转");
                animationTip.transform.GetComponent<SpriteRenderer>().sprite = spRotateArrow;
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                break;
            case MoveType.press:
                // ShowClick repeats the same reset and then plays the click animation at pos.
                ShowClick(pos);
                break;
            case MoveType.LeftUpToRightDown:
                animationTip.Play("提示移动");
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 45));
                break;
            case MoveType.RightUpToLeftDown:
                animationTip.Play("提示移动");
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, -45));
                break;
        }
    }

    /// <summary>
    /// 展示一个点击提示
    /// </summary>
    public void ShowClick(Vector2 pos)
    {
        animationTip.gameObject.SetActive(true);
        transform.position = pos;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        animationTip.transform.localPosition = Vector3.zero;
        animationTip.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        animationTip.transform.GetComponent<SpriteRenderer>().sprite = spArrow;
        animationTip.Play("提示点击");
    }

    /// <summary>
    /// 给一个父物体 添加一个点击提示
    /// </summary>
    public void ShowChildObjectClick(GameObject _parent, float Y)
    {
        // Each call adds a new holder under _parent at local height Y, with a clone inside it.
        // These are not recorded in _tipList, so CloseAllClickTips leaves them; they are removed
        // with their parent.
        GameObject temPosObject = new GameObject("提示");
        temPosObject.transform.parent = _parent.transform;
        temPosObject.transform.localPosition = new Vector3(0, Y, 0);

        GameObject g = Instantiate(animationTip.gameObject);
        g.gameObject.SetActive(true);
        g.transform.parent = temPosObject.transform;
        g.transform.localPosition = Vector3.zero;
        g.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        g.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        g.transform.GetComponent<SpriteRenderer>().sprite = spArrow;
        g.GetComponent<Animation>().Play("提示点击");
    }
    /// <summary>
    /// 设置手指的颜色
    /// </summary>
    public void SetColor(Color color)
    {
        // Changes only the shared template, so clones made earlier keep their colour, while clones
        // made later by ShowChildObjectClick copy the new one.
        animationTip.transform.GetComponent<SpriteRenderer>().color = color;
    }

    /// <summary>
    /// 展示多个点击提示
    /// </summary>
    public void ShowClicksOnPos(Vector2[] posArr, Color color)
    {
        for (int i = 0; i < posArr.Length; i++)
        {
            // Names restart at Tip0 on each call, so repeated calls create children with the same
            // names.
            GameObject _tipObj = new GameObject("Tip" + i);
            _tipObj.transform.SetParent(transform);
            // Each hint sits one unit above its point; for example, (0,0) gives (0,1).
            _tipObj.transform.position = posArr[i] + Vector2.up;

            GameObject g = Instantiate(animationTip.gameObject, _tipObj.transform);
            g.transform.localPosition = Vector3.zero;
            g.transform.GetComponent<SpriteRenderer>().sprite = spArrow;
            g.transform.GetComponent<SpriteRenderer>().color = color;
            g.gameObject.SetActive(true);
            g.GetComponent<Animation>().Play("提示点击");

            _tipList.Add(_tipObj);
        }
    }

    public void ShowClicksOnPos(Vector2 pos, Vector2 offset, Color color, string name)
    {
        // The caller's name is what CloseOneTip later looks up among this object's children.
        GameObject _tipObj = new GameObject(name);
        _tipObj.transform.SetParent(transform);
        _tipObj.transform.position = pos + offset;

        GameObject g = Instantiate(animationTip.gameObject, _tipObj.transform);
        g.transform.localPosition = Vector3.zero;
        g.transform.GetComponent<SpriteRenderer>().sprite = spArrow;
        g.transform.GetComponent<SpriteRenderer>().color = color;
        g.gameObject.SetActive(true);
        g.GetComponent<Animation>().Play("提示点击");

        _tipList.Add(_tipObj);
    }

    /// <summary>
    /// 关闭一个点击提示
    /// </summary>
    public void CloseOneTip(string name)
    {
        // Find with a plain name only searches direct children, so the name must match a hint made
        // under this object.
        Destroy(transform.Find(name).gameObject);
    }

    /// <summary>
    /// 关闭所有点击提示
    /// </summary>
    public void CloseAllClickTips()
    {
        if (_tipList != null && _tipList.Count > 0)
        {
            for (int i = 0; i < _tipList.Count; i++)
            {
                Destroy(_tipList[i]);
            }
        }
    }

    public void Close()
    {
        // Clones made by the other methods stay as they are.
        objFinger.SetActive(false);
        animationTip.gameObject.SetActive(false);
    }
}
