/*
 * Shifts this object along x by the parent's x minus the chosen child's x, which puts that child
 * at its parent's x.
 */
using UnityEngine;

/// <summary>
/// 忍者关卡列表的滚动：挂在滚动的内容上，把第 index 个关卡按钮移到视口（父物体）中间
/// </summary>
public class NinjaScrollRect : MonoBehaviour
{
    public void SetPos(int index)
    {
        Vector3 pos = transform.position;
        pos.x += transform.parent.position.x - transform.GetChild(index).position.x;
        transform.position = pos;
    }
}
