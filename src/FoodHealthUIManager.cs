/*
 * The choice panel for the hot and cold sub-levels. Start shows the mouth, plays the looping sad
 * animation and slides both buttons to x = -5 over 0.5 seconds. Hot starts the fire sound and a
 * voice after 1 second, shows the hot mouth and plays Sweat once. Its completion loops Sweat and
 * shows the extinguisher. Cold plays a voice and Trembling once, and its completion hides the
 * tooth and shows the cold mouth. Each button hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DragonBones;

public class FoodHealthUIManager : MonoBehaviour
{
    Button heat;
    Button cold;
    [SerializeField] GameObject mouth;
    [SerializeField] GameObject coldmouth;
    [SerializeField] GameObject heatmouth;
    [SerializeField] UnityArmatureComponent toothDB;
    [SerializeField] GameObject extinguisher;
    private void Start()
    {
        mouth.gameObject.SetActive(true);
        toothDB.animation.Play("Sarrow", 0);
        heat = transform.Find("热食品").GetComponent<Button>();
        cold = transform.Find("冷食品").GetComponent<Button>();
        heat.transform.DOMoveX(-5, 0.5f);
        cold.transform.DOMoveX(-5, 0.5f);
        heat.onClick.AddListener(() =>
        {
            Debug.Log("擦汗动作+语音");
            Singleton<AudioManager>.Instance.PlayEffect("火", true);
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1, delegate
            {
                VoiceManager.Instance.PlayVoices("牙齿上火了，让我们帮忙降降温吧");
            });
            heatmouth.SetActive(true);
            toothDB.animation.Play("Sweat", 1);
            gameObject.SetActive(false);
            toothDB.AddDBEventListener("complete", OnExtinguisher);
        });

        cold.onClick.AddListener(() =>
        {
            Debug.Log("冷的食品会让牙齿感冒，让我们找到合适工具帮牙齿取暖吧");
            VoiceManager.Instance.PlayVoices("牙齿着凉了，让我们帮忙找到取暖的工具吧");
            toothDB.animation.Play("Trembling", 1);
            gameObject.SetActive(false);
            toothDB.AddDBEventListener("complete", OnHeatMouth);
        });
    }
    /// <summary>
    /// Like OnHeatMouth below, this removes itself, so one click leads to one follow-up.
    /// </summary>
    void OnExtinguisher(string type, EventObject eventObject)
    {
        toothDB.animation.Play("Sweat", 0);
        extinguisher.SetActive(true);
        toothDB.RemoveDBEventListener("complete", OnExtinguisher);
    }

    void OnHeatMouth(string type, EventObject eventObject)
    {
        toothDB.gameObject.SetActive(false);
        coldmouth.SetActive(true);
        toothDB.RemoveDBEventListener("complete", OnHeatMouth);
    }

    private void Update()
    {

    }


}
