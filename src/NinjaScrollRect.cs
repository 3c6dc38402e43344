using UnityEngine;

/// <summary>
/// 忍者关卡列表的滚动：把第 index 个关卡按钮移到视口中间
/// </summary>
public class NinjaScrollRect : MonoBehaviour
{
    [SerializeField] Transform _content;

    public void SetPos(int index)
    {
        Vector3 pos = _content.position;
        pos.x += transform.position.x - _content.GetChild(index).position.x;
        _content.position = pos;
    }
}
