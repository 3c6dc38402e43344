/*
 * Loads a text asset from Resources by path and turns its JSON into a T with Unity's JsonUtility.
 * A null or empty path only logs a warning and returns null.
 */
using System;
using UnityEngine;

/// <summary>
/// JSon配置文件解析类
/// </summary>
public static class ConfigManagerByJson
{
    /// <summary>
    /// 解析Json
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="jsonPath"></param>
    /// <returns></returns>
    public static T AnalysisJson<T>(string jsonPath) where T : class
    {

        if (string.IsNullOrEmpty(jsonPath))
        {
            Debug.LogWarning("jsonPath IsNullOrEmpty");
            return null;
        }

        T data = null;

        // Any failure in this block, including a missing resource that leaves asset null, is
        // rethrown as a generic Exception without the original cause.
        try
        {
            //假设有个文本
            TextAsset asset = Resources.Load<TextAsset>(jsonPath);
            data = JsonUtility.FromJson<T>(asset.text);
        }
        catch
        {
            throw new Exception("JSon解析出错！ConfigManagerByJson/AnalysisJson");
        }

        return data;
    }


}
