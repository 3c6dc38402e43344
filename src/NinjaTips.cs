/// <summary>
/// 忍者教程提示：教程玩过之前为 true，NinjaUI 完成教程后清除
/// </summary>
public static class NinjaTips
{
    public static bool TipsBool = true;
}
