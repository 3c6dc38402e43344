/*
 * Singleton that tweens the hand over 0.5 seconds, either up to y -3.5 or down to y -8 to get out
 * of the way of a picked-up tool.
 */
using UnityEngine;
using DG.Tweening;
using DragonBones;//龙骨动画

/// <summary>
/// 牙医游戏左手
/// </summary>
public class DentalGamesLeftHand : Singleton<DentalGamesLeftHand>
{
    private DG.Tweening.Tweener _tweener;
    void Start()
    {
    }

    void Update()
    {
        
    }
    public void UpMove()
    {
        _tweener = transform.DOMoveY(-3.5f, 0.5f);
    }
    public void DownMove()
    {
        _tweener = transform.DOMoveY(-8f, 0.5f);
    }

}
