/// <summary>
/// 提示的动作类型，Tips_Touch.Show 按它选择箭头和方向
/// </summary>
public enum MoveType
{
    left,
    right,
    up,
    down,
    rotateLeft,
    rotateRight,
    press,
    LeftUpToRightDown,
    RightUpToLeftDown
}
