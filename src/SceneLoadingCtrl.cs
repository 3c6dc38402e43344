/*
 * Plays a loading animation while the scene named in SceneMgr.SceneName loads asynchronously with
 * activation held back. Update maps progress below 0.9 to 0–90. After that, it counts _curProgress
 * from 0 to 100, one step per frame, then allows activation and hides the animation.
 */
using DragonBones;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoadingCtrl : MonoBehaviour
{
    [SerializeField] UnityArmatureComponent _bone;

    AsyncOperation _async;//异步加载对象

    // 当前进度
    int _curProgress;

    private void Start()
    {
        StartCoroutine(LoadingScene());
        _bone.gameObject.SetActive(true);
    }
    /// <summary>
    /// 异步加载 主场景
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadingScene()
    {
        transform.SetAsLastSibling();

        string nextScene = SingletonNormal<SceneMgr>.Instance.SceneName;
        if (string.IsNullOrEmpty(nextScene))
            yield break;

        _async = SceneManager.LoadSceneAsync(nextScene);
        // With allowSceneActivation false, Unity holds async scene progress at 0.9, which is why
        // Update treats 0.9 as loaded.
        _async.allowSceneActivation = false;

        // 播放加载动画
        _bone.animation.Play("Jump",-1);
        yield return _async;
    }

    private void Update()
    {
        // 设置进度动态数值
        int targetValue = 0;

        if (_async.progress < 0.9f)
        {
            targetValue = (int)(_async.progress * 100);
        }
        else
        {
            targetValue = 100;
            // _curProgress only starts counting once loading reaches 0.9, so activation comes at
            // least 100 frames after that point.
            if (_curProgress < targetValue)
            {
                _curProgress++;
            }
            else
            {
                //true 为显示界面
                //false 为隐藏界面
                _async.allowSceneActivation = true;
                _bone.gameObject.SetActive(false);
            }
        }
    }
}
