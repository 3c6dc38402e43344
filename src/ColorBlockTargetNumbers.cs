/*
 * Builds a stack of target blocks under this object and then moves the whole object up every
 * frame. Awake places the blocks five to a row, and each block gets an overlay child picked
 * through a shuffled index array. Messages change the climb speed and rebuild the stack after a
 * replay. A rebuild also tweens the object back to its starting height and, near the end of that
 * tween, tells the player to become active again.
 */
using UnityEngine;
using DG.Tweening;

public class ColorBlockTargetNumbers : MonoBehaviour
{
    [SerializeField]
    private GameObject[] targets;
    private int[] ranNumbers = new int[4];
    public int blockCount;
    private int index = 0;
    private float selfY;
    private DG.Tweening.Tweener tweener;
    private float offsetY;
    private float speedFactor = 1;
    public float speed = 0.2f;

    void Awake()
    {
        selfY = transform.position.y;
        offsetY = selfY;
        // The array is only read at positions 0 to 4, and each value is added to 5 to pick an
        // overlay prefab.
        ranNumbers = IndexRandomNum2.GetIndexRandomNum(0, 5);
        SetTargetDB();
    }

    /// <summary>
	/// 设置目标点物体
	/// </summary>
	private void SetTargetDB()
    {
        for (int i = 0; i < blockCount; i++)
        {
            // The base prefab is picked by the block's place in its row and the overlay by the
            // shuffled value, so targets must hold five base prefabs followed by the overlays. If
            // index is 2 and ranNumbers[2] is 3, the base is targets[2] and the overlay is
            // targets[8].
            GameObject go2 = Instantiate(targets[index]);
            go2.transform.parent = transform;
            go2.transform.localPosition = new Vector3(go2.transform.localPosition.x, selfY, 0);
            // offsetY starts equal to selfY, so the first row sits at local y 0. After each five
            // blocks offsetY grows by 2, so with selfY 1 the second row sits at 1 - 3 = -2.
            go2.transform.localPosition -= new Vector3(0, offsetY, 0);
            GameObject go = Instantiate(targets[ranNumbers[index] + 5]);
            go.transform.parent = go2.transform;
            go.transform.localPosition = Vector3.zero;
            index++;
            // A row holds five blocks. The next row goes 2 units lower and gets a fresh shuffle.
            if (index >= 5)
            {
                offsetY += 2;
                ranNumbers = IndexRandomNum2.GetRandom(5);
                index = 0;
            }
        }
    }

    void Start()
    {
        MessageCenter.AddMsgListener("OnSetSpeedTarNum", OnSetSpeed);
        MessageCenter.AddMsgListener("OnAgainLevelTarNum", OnAgainLevel);
    }

    void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("OnSetSpeedTarNum", OnSetSpeed);
        MessageCenter.RemoveMsgListener("OnAgainLevelTarNum", OnAgainLevel);
    }
    /// <summary>
    /// 再来一次后的重新生成设置
    /// </summary>
    /// <param name="msgEntity"></param>
    private void OnAgainLevel(MessageEntity msgEntity)
    {
        index = 0;
        offsetY = selfY;
        // The loop starts at 1, so child 0 is kept and every spawned block after it is removed
        // before the stack is rebuilt.
        for (int i = 1; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        SetTargetDB();
        // The object slides back to its spawn height over 2 seconds. The player is re-enabled 0.2
        // seconds before that slide ends.
        tweener = transform.DOMoveY(selfY, 2);
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1.8f, () =>
        {
            MessageCenter.DispatchMessage("OnSetPlayerActive", new MessageEntity(null, true));
        });
    }

    /// <summary>
    /// 设置速度
    /// </summary>
    /// <param name="msgEntity"></param>
    private void OnSetSpeed(MessageEntity msgEntity)
    {
        // The first payload value becomes the multiplier on speed that Update applies.
        speedFactor = System.Convert.ToSingle(msgEntity.Value[0]);
    }

    void Update()
    {
        // With speed 0.2 and speedFactor 1 the row climbs 0.2 units per second whatever the frame
        // rate.
        transform.position = transform.position + new Vector3(0, speed * speedFactor, 0) * Time.deltaTime;
    }
}
