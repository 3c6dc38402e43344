/*
 * Loads the level-select scene with a click sound when this object is clicked, but only after
 * CreateRole has armed it and only when the pointer is not over a UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StartButton : MonoBehaviour
{
    private bool ismouse;

    /// <summary>
    ///创建角色
    /// </summary>  
    public void CreateRole()
    {
        ismouse = true;
    }
    private void OnMouseDown() 
    {
        if (ismouse&&!EventSystem.current.IsPointerOverGameObject())
        {
            SceneMgr.Instance.LoadNextScene("关卡选择");
            Singleton<AudioManager>.Instance.PlayEffect("点击音效3");
        }  
    }
}
