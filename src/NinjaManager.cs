/*
 * Instantiates level prefabs by index as children of this object and destroys the previous
 * instance first. SetNext destroys the current instance and asks the UI to show the next-level
 * screen.
 */
using UnityEngine;

/// <summary>
/// 忍者关卡管理：每关一个预制体，创建新关卡时替换上一关
/// </summary>
public class NinjaManager : Singleton<NinjaManager>
{
    [SerializeField] GameObject[] _levels;
    [SerializeField] NinjaUI _ninjaUI;
    GameObject _curLevel;

    public void CreateLevel(int index)
    {
        if (_curLevel != null)
        {
            Destroy(_curLevel);
        }
        _curLevel = Instantiate(_levels[index], transform);
    }

    /// <summary>
    /// 倒计时结束，移除关卡并打开过关界面
    /// </summary>
    public void SetNext()
    {
        if (_curLevel != null)
        {
            Destroy(_curLevel);
        }
        _ninjaUI.SetNextUI();
    }
}
