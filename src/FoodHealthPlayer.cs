/*
 * Handles the character eating the dragged items. OnTriggerStay2D records the overlapping Food or
 * Cola object and sets its flag. A mouse release in Update then plays Eat2 or DrinkCoke, counts
 * the item and hides it. When an animation completes, OnIdle returns to Idle, and at exactly three
 * items it plays ToothPain. The completion of ToothPain calls OnLevel, which destroys the food
 * group, hides "喂食" and shows the tooth object.
 */
using UnityEngine;
using DragonBones;
public class FoodHealthPlayer : MonoBehaviour
{
    [SerializeField] GameObject toothDB;
    GameObject Feeding;
    UnityArmatureComponent playerDB;
    int foodnumber;
    bool _foodbool;
    bool _cokebool;

    GameObject _food;
    private void Start()
    {
        toothDB.gameObject.SetActive(false);
        playerDB = transform.GetChild(0).GetComponent<UnityArmatureComponent>();
        Feeding = GameObject.Find("喂食");
    }

    private void Update()
    {
        // The release is read globally, not from the dragged item, so it only eats something while
        // a trigger overlap has kept a flag true.
        if (Input.GetMouseButtonUp(0))
        {
            if (_foodbool)
            {
                _foodbool = false;
                Debug.Log("吃到食物");
                Singleton<AudioManager>.Instance.PlayEffect("通用动作2", false);
                playerDB.animation.Play("Eat2", 1);
                FoodNumber();
                _food.SetActive(false);
            }
            if (_cokebool)
            {
                _cokebool = false;
                Debug.Log("喝到可乐");
                playerDB.animation.Play("DrinkCoke", 1);
                FoodNumber();
                _food.SetActive(false);
            }
            // The idle listener is added on every release, even when nothing was eaten.
            // FoodHealthMouseMove removes it again on the next press.
            playerDB.AddDBEventListener("complete", OnIdle);
        }
    }

    public void RemoveIdle()
    {
        playerDB.RemoveDBEventListener("complete", OnIdle);
    }

    void FoodNumber()
    {
        foodnumber++;
        if (foodnumber >= 3)
        {
            // The group is the parent of the item just eaten. Destroying the colliders of all its
            // children keeps the remaining items from being eaten after the third.
            GameObject foodgroup = _food.transform.parent.gameObject;
            for (int i = 0; i < foodgroup.transform.childCount; i++)
            {
                Destroy(foodgroup.transform.GetChild(i).GetComponent<BoxCollider2D>());
            }
        }
    }
    void OnLevel(string type, EventObject eventObject)
    {
        // _food still points at the last item eaten, so its parent is the food group.
        Destroy(_food.transform.parent.gameObject);
        Feeding.SetActive(false);
        toothDB.SetActive(true);
        playerDB.RemoveDBEventListener("complete", OnLevel);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Food")
        {
            _foodbool = false;
        }
        if (collision.CompareTag("Cola"))
        {
            _cokebool = false;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Food")
        {
            _foodbool = true;
            _food = collision.gameObject;
        }
        if (collision.CompareTag("Cola"))
        {
            _cokebool = true;
            _food = collision.gameObject;
        }
    }

    void OnIdle(string type, EventObject eventObject)
    {
        playerDB.animation.Play("Idle", 0);
        RemoveIdle();
        // Raising the count to 4 makes ToothPain start only once, on the first idle after the
        // third item.
        if (foodnumber == 3)
        {
            foodnumber++;
            Debug.Log("开始牙疼");
            playerDB.animation.Play("ToothPain", 1);
            playerDB.AddDBEventListener("complete", OnLevel);
        }
    }
}
