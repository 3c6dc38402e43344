/*
 * Gives true when the system language is Chinese, whether simplified, traditional or unspecified,
 * and false for any other language.
 */
using UnityEngine;

/// <summary>
/// 系统语言判断
/// </summary>
public static class LanguageLocalization
{
    public static bool IsChinese
    {
        get
        {
            SystemLanguage language = Application.systemLanguage;
            return language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified
                || language == SystemLanguage.ChineseTraditional;
        }
    }
}
