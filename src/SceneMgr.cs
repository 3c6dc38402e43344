/*
 * Stores the requested scene name, loads the loading scene that reads it, and forces
 * landscape-left orientation. It also stops every coroutine on the WaitToDoSomething singleton, so
 * pending delayed actions are cancelled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 场景管理类
/// </summary>
public class SceneMgr : SingletonNormal<SceneMgr>
{
    /// <summary>
    /// 下个场景的名称
    /// </summary>
    public string SceneName;

    public void LoadNextScene(string sceneName)
    {
        // The name is stored first because the loading scene reads it when it starts.
        SceneName = sceneName;
        //异步强制加载进度条
        SceneManager.LoadScene("SceneLoading");

        if (Screen.orientation != ScreenOrientation.LandscapeLeft)
            Screen.orientation = ScreenOrientation.LandscapeLeft;

        // 清空任务栈
        SingletonMono<WaitToDoSomething>.Instance.StopAllCoroutines();
    }
}
