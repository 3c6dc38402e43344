/*
 * A persistent singleton that reaches the Android activity through the Unity player class and
 * calls Java methods on it to load, show and hide native ads. LoadNShow loads an ad and tries to
 * show it two seconds later. The show goes ahead only if isShowNative is set, at least 25 seconds
 * have passed since the last shown ad and, in delayed mode, the time in strDateTime has passed.
 */
using UnityEngine;
using UnityEngine.UI;
using Unity_DataNode;

public class UI_ShowAd : Singleton<UI_ShowAd>
{
    public bool isVideoAd;
    AndroidJavaObject ajc;
    public bool isShowNative = true;
    public bool isShowInterstitial = true;
    string strDateTime = "2019-10-16 18:00:00";
    private System.DateTime lastTimeInterval;
    public bool NextAdDelay;
    private void Awake()
    {
        // The Singleton base's Instance decides which copy survives; any other copy destroys its
        // own object, and the survivor is kept across scene loads.
        if (Singleton<UI_ShowAd>.Instance.gameObject != this.gameObject)
        {
            Destroy(this.gameObject);
        }
        else { DontDestroyOnLoad(this.gameObject); }
    }
    void Start()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    public void HideNative()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
        ajc.Call("HideAllAds");
    }


    private void LoadNative()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
        ajc.Call("LoadMyNativeAd");
    }

    private void ShowNative()
    {
        if (!isShowNative)
        {
            Debug.Log("已禁止广告");
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
        ajc.Call("ShowMyNativeAd");
    }

    private void ShowNativeInterval(bool isDelay, float seconds)
    {
        if (!isShowNative)
        {
            Debug.Log("已禁止广告");
            return;
        }
        // MinValue means no ad has been shown yet, so the first call skips the gap check. With a
        // 25-second gap, a call 20 seconds after the last show returns early.
        if (lastTimeInterval != System.DateTime.MinValue)
        {
            var seconds_ = (System.DateTime.Now - lastTimeInterval).TotalSeconds;
            if (seconds_ <= seconds) return;//不满足弹出的条件，退出此函数
        }
        Debug.Log("这里弹出广告");

        if (isDelay)
        {
            // Convert.ToDateTime parses with the current culture; before that moment, delayed
            // calls return without showing anything.
            System.DateTime dt = System.Convert.ToDateTime(this.strDateTime);
            int result = System.DateTime.Compare(dt, System.DateTime.Now);
            if (result > 0) { return; }
        }
        Debug.Log("弹插屏");

        ShowNative();
        // Set only after a show attempt, so calls that returned early do not restart the gap.
        lastTimeInterval = System.DateTime.Now;
    }
    public void LoadNShow(bool _nextAdDelay = false)
    {
        // Kept in a field because Invoke cannot pass arguments to the method it calls.
        NextAdDelay = _nextAdDelay;
        LoadNative();
        // Invoke finds the method by its name string, so the method name and this string must
        // match.
        Invoke("Invoke_ShowNativeAd", 2);
    }

    public void Invoke_ShowNativeAd()
    {
        ShowNativeInterval(NextAdDelay, 25);
    }
}
