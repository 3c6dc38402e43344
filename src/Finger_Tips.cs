using UnityEngine;

/// <summary>
/// 手指提示：在目标点上方显示手指并播放提示动画
/// </summary>
public class Finger_Tips : Singleton<Finger_Tips>
{
    public GameObject objFinger;

    /// <summary>
    /// 在 pos 上方 height 处显示手指，repeat 为 true 时提示动画循环播放
    /// </summary>
    public void ShowFinger(Vector3 pos, float height, bool repeat = false)
    {
        objFinger.SetActive(true);
        objFinger.transform.position = pos + Vector3.up * height;
        Animation animationFinger = objFinger.GetComponent<Animation>();
        animationFinger.wrapMode = repeat ? WrapMode.Loop : WrapMode.Once;
        animationFinger.Play("提示点击");
    }

    public void CloseFinger()
    {
        objFinger.SetActive(false);
    }
}
