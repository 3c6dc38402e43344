/*
 * Tells whether the pointer is over a UI element, through the current EventSystem.
 */
using UnityEngine.EventSystems;

/// <summary>
/// 检测是否点击到UI
/// </summary>
public static class CheckClickUIObj
{
    public static bool CheckIsClickUIObj()
    {
        return EventSystem.current.IsPointerOverGameObject();
    }
}
