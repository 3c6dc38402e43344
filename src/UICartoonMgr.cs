/*
 * Plays the intro cartoon once per app session. On the first start of this scene it plays a
 * one-shot DragonBones animation and a chain of voice clips behind a skip button of random colour.
 * When the animation completes or the skip button is pressed, the same steps hide the cartoon,
 * show the three game canvases, arm the start button through CreateRole and broadcast
 * ShowMoreGameItem. On later starts the static flag goes straight to those steps. The BGM starts
 * in either case.
 */
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

public class UICartoonMgr:MonoBehaviour
{
    [SerializeField]
    GameObject _tgCanvas;
    [SerializeField]
    GameObject _xyCanvas;
    [SerializeField]
    StartButton _createPlayer;
    [SerializeField]
    Button _btnSkip;
    [SerializeField]
    Color[] _colors;
    [SerializeField]
    GameObject _gameCanvas;

    UnityArmatureComponent _bone;
    /// <summary>
    /// Static, so it survives scene loads; once set, the cartoon is skipped until the process
    /// restarts.
    /// </summary>
    static bool _isPlayCartoon;
    private void Start()
    {
        if (!_isPlayCartoon)
        {
            //背景的遮罩Button
            int num = Random.Range(0, _colors.Length);
            _btnSkip.gameObject.GetComponent<Image>().color = _colors[num];
            _btnSkip.onClick.AddListener(OnBtnSkipClick);

            _bone = GetComponentInChildren<UnityArmatureComponent>();
            _bone.animation.Play("Step",1);
            // When this completes, OnAnimComplete runs the same hand-off as the skip button.
            _bone.AddDBEventListener(EventObject.COMPLETE,OnAnimComplete);
            //播放语音
            VoiceManager.Instance.PlayVoices(new string[] {"入口_大家好我是大宝","2","3","4"});
            _isPlayCartoon = true;
        }
        else
        {
            gameObject.SetActive(false);
            _tgCanvas.SetActive(true);
            _xyCanvas.SetActive(true);
            _gameCanvas.SetActive(true);
            _createPlayer.CreateRole();
            MessageCenter.DispatchMessage("ShowMoreGameItem");
        }
        Singleton<AudioManager>.Instance.PlayBGM("BGM3");
    }

    private void OnBtnSkipClick()
    {
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
        // Stops the voice chain so it does not keep playing over the game screen.
        VoiceManager.Instance.StopDelayCallVoices();
        _btnSkip.gameObject.SetActive(false);
        gameObject.SetActive(false);
        _tgCanvas.SetActive(true);
        _xyCanvas.SetActive(true);
        _gameCanvas.SetActive(true);
        _createPlayer.CreateRole();
        MessageCenter.DispatchMessage("ShowMoreGameItem");
    }

    private void OnAnimComplete(string type, EventObject eventObject)
    {
        _btnSkip.gameObject.SetActive(false);
        gameObject.SetActive(false);
        _tgCanvas.SetActive(true);
        _xyCanvas.SetActive(true);
        _gameCanvas.SetActive(true);
        _createPlayer.CreateRole();
        MessageCenter.DispatchMessage("ShowMoreGameItem");
    }
}
