/*
 * Plays an end-of-game sequence and then loads the next scene. Start fades and shakes the title,
 * and when that tween completes the left armature plays once. The left armature's completion
 * starts the right one, and the right one's completion sets _isAnimFinish. Update waits until both
 * that flag and the voice manager's IsFinishEffect are true before loading the scene, while the
 * skip button loads it at once. LoadToMiniGame sends a first-time player to ShotGame and every
 * later player to the level selection scene.
 */
using UnityEngine;
using TinyTeam.UI;
using UnityEngine.UI;
using DG.Tweening;
using DragonBones;

public class Game_Animations : MonoBehaviour
{
    public UnityEngine.Animation animationLeft;
    public UnityEngine.Animation animationRight;

    public UnityEngine.UI.Image[] imgs;

    [SerializeField] private UnityEngine.UI.Button _btnSkip;
    [SerializeField] private Text _txtTitle;

    private DragonBones.UnityArmatureComponent _leftBone;
    private DragonBones.UnityArmatureComponent _rightBone;
    private bool _isAnimFinish;

    private void Start()
    {
        Singleton<UI_ShowAd>.Instance.LoadNShow(false);
        _btnSkip.onClick.AddListener(OnBtnSkipClick);

        _leftBone = animationLeft.gameObject.GetComponent<DragonBones.UnityArmatureComponent>();
        _rightBone = animationRight.gameObject.GetComponent<DragonBones.UnityArmatureComponent>();

        //做标题的动效
        _txtTitle.gameObject.SetActive(true);
        _txtTitle.DOFade(1, 0.5f);
        _txtTitle.transform.DOShakeScale(0.8f, 1.0f, 10, 90, true).onComplete = OnDoTextComplete;
        _leftBone.AddDBEventListener(DragonBones.EventObject.COMPLETE, OnLeftBoneAnimComplete);
        _rightBone.AddDBEventListener(DragonBones.EventObject.COMPLETE, OnRightBoneAnimComplete);
    
        _isAnimFinish = false;
    }

    void OnDoTextComplete()
    {
        animationLeft.gameObject.SetActive(true);
        animationLeft.Play();

        if (_leftBone.animation.animationNames.Contains("Step"))
        {
            // A play count of 1 plays once, so the COMPLETE listener fires and the chain
            // continues.
            _leftBone.animation.Play("Step", 1);
        }
        else if(_leftBone.animation.animationNames.Contains("Step1"))
        {
            _leftBone.animation.Play("Step1", 1);
        }
    }

    void Update()
    {
        if (_isAnimFinish && VoiceManager.Instance.IsFinishEffect)
        {
            LoadToMiniGame();
            // Resetting the flag stops this branch from running again during the one second before
            // the object is destroyed.
            VoiceManager.Instance.IsFinishEffect = false;
            Destroy(gameObject, 1);
        }
    }

    void OnLeftBoneAnimComplete(string type, DragonBones.EventObject eventObject)
    {
        animationRight.gameObject.SetActive(true);
        animationRight.Play();
        // A play count of 0 makes DragonBones loop, so the left figure keeps moving while the
        // right one plays.
        _leftBone.animation.Play("Step", 0);

        if (_rightBone.animation.animationNames.Contains("Step"))
        {
            _rightBone.animation.Play("Step", 1);
        }
        else if (_rightBone.animation.animationNames.Contains("newAnimation"))
        {
            _rightBone.animation.Play("newAnimation", 1);
        }
    }

    void OnRightBoneAnimComplete(string type, DragonBones.EventObject eventObject)
    {
        _isAnimFinish = true;
        _rightBone.animation.Play("Step", -1);
    }

    void OnBtnSkipClick()
    {
        LoadToMiniGame();
        VoiceManager.Instance.StopDelayCallVoices();
        Destroy(gameObject, 1);
    }

    private void LoadToMiniGame()
    {
        // GetInt returns 0 when the key is missing, so only the first run goes to ShotGame.
        if (PlayerPrefs.GetInt("PlayTimes") == 0)
        {
            SingletonNormal <SceneMgr>.Instance.LoadNextScene("ShotGame");
            PlayerPrefs.SetInt("PlayTimes", 1);
        }
        else
        {
            SingletonNormal<SceneMgr>.Instance.LoadNextScene("关卡选择");
        }
    }

    public void SetColor(Color color)
    {
        foreach(var img in imgs)
        {
            img.color = color;
        }
    }

    public void SetBtnColor(Color color)
    {
        _btnSkip.gameObject.GetComponent<UnityEngine.UI.Image>().color = color;
    }
}
