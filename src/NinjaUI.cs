using DG.Tweening;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine.SceneManagement;

public class NinjaUI : MonoBehaviour {

    private bool IsChinese;
    public GameObject[] Chinese;
    public GameObject[] English;

    UnityArmatureComponent _readyGoDB;
    [SerializeField] Button[] _levelBtns;
    [SerializeField] Button _againBtn, _exitBtn, _nextBtn, _exitBtn1;
    [SerializeField] Text _timeUI;

    public static bool Tips1 = true;
    public static bool Tips2 = true;

    bool _isStart;
    int _index;
    float _time = 10f;
    [SerializeField] Transform _scrollRect;
    [SerializeField] Text[] tipsText;

    [SerializeField] ParticleSystem _texiao;
    [SerializeField] Button _tips;

    [SerializeField] UnityArmatureComponent _VsDB;
    [SerializeField] GameObject _mask;
    bool _isOnClick=true;

    static TweenCallback ca, cb;

    void Start() {

        IsChinese = LanguageLocalization.IsChinese;
        if(IsChinese) {
            for(int i = 0; i < Chinese.Length - 1; i++) {
                Chinese[i].SetActive(true);
                English[i].SetActive(false);
            }
            _readyGoDB = Chinese[3].GetComponent<UnityArmatureComponent>();
        }
        else {
            for(int i = 0; i < Chinese.Length - 1; i++) {
                Chinese[i].SetActive(false);
                English[i].SetActive(true);
            }
            _readyGoDB = English[3].GetComponent<UnityArmatureComponent>();
        }

        _VsDB.AddDBEventListener(EventObject.COMPLETE, OnStartReadyGo);
        _readyGoDB.AddDBEventListener(EventObject.COMPLETE, OnStartGame);

        _levelBtns[0].onClick.AddListener(()=>OnClickCreateLevel(0, 10f));
        _levelBtns[1].onClick.AddListener(()=> OnClickCreateLevel(1, 10f));
        _levelBtns[2].onClick.AddListener(()=> OnClickCreateLevel(2, 10f));

        _levelBtns[3].onClick.AddListener(()=> OnClickCreateLevel(3, 15f));
        _levelBtns[4].onClick.AddListener(()=> OnClickCreateLevel(4, 15f));
        _levelBtns[5].onClick.AddListener(()=> OnClickCreateLevel(5, 15f));

        _levelBtns[6].onClick.AddListener(()=> OnClickCreateLevel(6, 20f));
        _levelBtns[7].onClick.AddListener(()=> OnClickCreateLevel(7, 20f));
        _levelBtns[8].onClick.AddListener(()=> OnClickCreateLevel(8, 20f));

        _againBtn.onClick.AddListener(OnClickAgain);
        _exitBtn.onClick.AddListener(OnClickExit);
        _nextBtn.onClick.AddListener(OnClickNext);
        _exitBtn1.onClick.AddListener(OnClickExit);
        _tips.onClick.AddListener(() => {
            _tips.transform.parent.gameObject.SetActive(false);
            Singleton<AudioManager>.Instance.PlayEffect("按钮2");
            switch(_index) {
                case 0:
                    NinjaManager.Instance.CreateLevel(_index);
                    break;
                case 1:
                    StartVS("NinjiaVsCatBomb");
                    break;
                case 2:
                    StartVS("NinjiaVsCannon");
                    break;
            }
        });

        for(int i = 0; i < _levelBtns.Length; i++) {
            if(PlayerPrefs.GetInt("NinjaLevel" + i) == 2) {//解锁关卡动画
                Debug.Log("第一次解锁关卡" + (i + 1));
                Button levelbtn = _levelBtns[i];
                PlayerPrefs.SetInt("NinjaLevel" + i, 3);
                _scrollRect.GetComponent<NinjaScrollRect>().SetPos(i);
                ParticleSystem texiao = Instantiate(_texiao);
                texiao.transform.parent = _levelBtns[i].transform;
                texiao.transform.localPosition = Vector3.zero;
                _scrollRect.DOMoveX(_levelBtns[0].GetComponent<RectTransform>().position.x, 0.5f).onComplete = () => {
                    Singleton<AudioManager>.Instance.PlayEffect("解锁瞬间");
                    levelbtn.transform.DOPunchRotation(new Vector3(0, 0, 10), 0.5f, 10, 1);
                    levelbtn.interactable = true;
                    texiao.Play();
                    Destroy(texiao.gameObject, 1f);
                };
            }
            else if(PlayerPrefs.GetInt("NinjaLevel" + i) == 3) {
                _levelBtns[i].interactable = true;
            }
        }
    }

    public void SetNextUI() {
        if(NinjaTips.TipsBool&&_index==0) {
            Debug.Log("完成教程");
        }
        else {
            if(PlayerPrefs.GetInt("NinjaLevel" + (_index + 3)) != 3) {
                PlayerPrefs.SetInt("NinjaLevel" + (_index + 3), 2);
                Debug.Log("解锁NinjaLevel" + (_index + 3 + 1));
            }
        }
        Transform trans = _nextBtn.transform.parent;
        trans.parent.gameObject.SetActive(true);
        trans.parent.Find("过关遮罩").DOLocalMoveX(0, 0.5f);
        trans.DOLocalMoveY(-220, 0.5f);
    }

    public void SetAgainUI() {
        _isStart = false;
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(2f, () => {
            Transform trans = _againBtn.transform.parent;
            trans.parent.gameObject.SetActive(true);
            trans.parent.Find("失败遮罩").DOLocalMoveX(0, 0.5f);
            trans.DOLocalMoveY(-220, 0.5f);
        });
    }

    void OnClickExit() {
        Singleton<AudioManager>.Instance.PlayEffect("按钮1");
        SingletonNormal<SceneMgr>.Instance.LoadNextScene("游戏入口");
    }

    void OnClickNext() {
        Singleton<AudioManager>.Instance.PlayEffect("按钮1");
        if(NinjaTips.TipsBool&&_index==0) {
            NinjaTips.TipsBool = false;
            _isOnClick = true;
            _nextBtn.transform.parent.parent.gameObject.SetActive(false);
            OnClickCreateLevel(0, 10f);
        }
        else
            SceneManager.LoadSceneAsync("忍者小游戏");
    }

    void OnClickAgain() {
        Singleton<AudioManager>.Instance.PlayEffect("按钮1");
        SceneManager.LoadSceneAsync("忍者小游戏");
    }

    void Tips() {
        _tips.transform.parent.gameObject.SetActive(true);
    }

    void OnClickCreateLevel(int index,float time) {
        if(!_isOnClick)
            return;
        _isOnClick = false;
        Singleton<AudioManager>.Instance.PlayEffect("按钮2");
        _levelBtns[index].transform.DOPunchRotation(new Vector3(0,0,10),0.5f,10,1).onComplete=()=> {
            _time = time;
            _timeUI.transform.parent.gameObject.SetActive(true);
            _levelBtns[0].transform.parent.parent.parent.gameObject.SetActive(false);
            _index = index;
            Debug.Log(_index);
            if(_index == 0) {
                if(NinjaTips.TipsBool) {
                    _mask.SetActive(false);
                    if(IsChinese) {
                        tipsText[0].text = "拖动手指移动忍者，避开攻击";
                        tipsText[1].text = "往指定方向滑动进行跳跃";
                        tipsText[2].text = "撑到指定时间就算赢";
                    }
                    else {
                        tipsText[0].text = "Drag to move ninja,avoid attack";
                        tipsText[1].text = "slide to jump";
                        tipsText[2].text = "win when time run out";
                    }
                    Tips();
                }
                else
                    StartVS("NinjiaVsSushi");
            }
            if(_index == 1) {
                if(Tips1) {
                    TextTips();
                    Tips();
                    Tips1 = false;
                }
                else
                    StartVS("NinjiaVsCatBomb");
            }
            if(_index == 2) {
                if(Tips2) {
                    TextTips();
                    Tips();
                    Tips2 = false;
                }
                else
                    StartVS("NinjiaVsCannon");
            }
            if(_index == 5 || _index == 8) {
                StartVS("NinjiaVsCannon");
            }
            if(_index == 4 || _index == 7) {
                StartVS("NinjiaVsCatBomb");
            }
            if(_index == 3 || _index == 6) {
                StartVS("NinjiaVsSushi");
            }
        };
    }

    void TextTips() {
        if(IsChinese) {
            tipsText[0].text = "拖动手指移动忍者，避开攻击";
            tipsText[1].text = "撑到指定时间就算赢";
            tipsText[2].gameObject.SetActive(false);
        }
        else {
            tipsText[0].text = "Drag to move ninja,avoid attack";
            tipsText[1].text = "win when time run out";
            tipsText[2].gameObject.SetActive(false);
        }
    }

    void StartVS(string name) {
        Singleton<AudioManager>.Instance.PlayEffect("vs");
        _VsDB.gameObject.SetActive(true);
        _VsDB.animation.Play(name, 1);
    }

    void OnStartReadyGo(string type, EventObject eventObject) {
        _VsDB.gameObject.SetActive(false);
        _readyGoDB.gameObject.SetActive(true);
        _readyGoDB.animation.Play("ReadyGo", 1);
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.77f, () => {
            _readyGoDB.transform.localScale = new Vector3(150f, 150f, 150f);
            _readyGoDB.transform.DOScale(100f, 0.1f).onComplete = () => {
                Singleton<AudioManager>.Instance.PlayEffect("解锁瞬间");
                Camera.main.DOShakePosition(2f, 0.2f, 10, 90, true).onComplete = () => {
                    Camera.main.transform.DOMove(new Vector3(0f, 0f, -10), 0.5f);
                };
            };
        });
    }

    void OnStartGame(string type, EventObject eventObject) {
        NinjaManager.Instance.CreateLevel(_index);
        _mask.SetActive(false);
        _readyGoDB.gameObject.SetActive(false);
        _isStart = true;
    }

    void Update() {
        if(_isStart) {
            _time -= Time.deltaTime;
            if(_time < 10f) {
                _timeUI.text = "0" + string.Format("{0:F}", _time);
            }
            else {
                _timeUI.text = string.Format("{0:F}", _time);
            }
            if(_time <= 0f) {
                _isStart = false;
                _timeUI.text = "0.0";
                NinjaManager.Instance.SetNext();
                Debug.Log("时间到了");
            }
        }
    }
}
