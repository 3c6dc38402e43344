/*
 * Listens for the PLAY_GAMEOVER_ANIM message and, for the game named in the message Key,
 * instantiates the matching end animation prefab under this object and queues three voice clips.
 * It then tints the spawned Game_Animations panel and its skip button with a random pick from
 * colors and BtnColors.
 */
using UnityEngine;

public class GameEnd : MonoBehaviour
{
    public Color[] colors;
    public Color[] BtnColors;
    public GameObject[] prefAnimations;
    private GameObject _obj;

    void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy so the static MessageCenter does not keep a
        // handler for a destroyed object.
        MessageCenter.AddMsgListener("PLAY_GAMEOVER_ANIM", OnPlayGameOverAnim);
    }

    void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("PLAY_GAMEOVER_ANIM", OnPlayGameOverAnim);
    }

    void OnPlayGameOverAnim(MessageEntity me)
    {
        switch(me.Key)
        {
            case "食物健康":
                Debug.Log("食物健康");
                _obj = Instantiate(prefAnimations[0]);
                VoiceManager.Instance.PlayVoices(new string[]{ "59", "60", "61" });
                break;
            case "刷牙游戏":
                Debug.Log("刷牙游戏");
                _obj = Instantiate(prefAnimations[1]);
                VoiceManager.Instance.PlayVoices(new string[] { "62", "63", "64" });
                break;
            case "色块游戏":
                Debug.Log("色块游戏");
                _obj = Instantiate(prefAnimations[2]);
                VoiceManager.Instance.PlayVoices(new string[] { "65", "66", "67" });
                break;
            case "牙医游戏":
                Debug.Log("牙医游戏");
                _obj = Instantiate(prefAnimations[3]);
                VoiceManager.Instance.PlayVoices(new string[] { "68", "69", "70" });
                break;
            case "美容游戏":
                Debug.Log("美容游戏");
                _obj = Instantiate(prefAnimations[4]);
                VoiceManager.Instance.PlayVoices(new string[] { "71", "72", "73" });
                break;
            default:
                break;
        }

        // worldPositionStays false keeps the prefab's local layout relative to this parent.
        _obj.transform.SetParent(transform, false );

        // Random.Range with ints excludes the upper bound, so every element can be picked; empty
        // arrays are skipped below.
        int colorIndex = Random.Range(0, colors.Length);
        int btnColorIndex = Random.Range(0, BtnColors.Length);

        if (colors.Length != 0)
        {
            _obj.GetComponent<Game_Animations>().SetColor(colors[colorIndex]);
        }

        if (BtnColors.Length != 0)
        {
            _obj.GetComponent<Game_Animations>().SetBtnColor(BtnColors[btnColorIndex]);
        }

    }

}
