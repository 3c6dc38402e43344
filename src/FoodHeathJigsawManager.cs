/*
 * Deals out the jigsaw pieces in shuffled batches of three. Start gets a shuffled index order,
 * sets the count to -1 and calls AddCompletecount once so that the first batch opens at count 0.
 * Each finished piece calls AddCompletecount again. When the count equals the number of pieces,
 * the manager calls AddJigsaw on FoodHealthMouseManager two parents up after 2 seconds and hides
 * itself.
 */
using UnityEngine;
public class FoodHeathJigsawManager : MonoBehaviour
{
    [SerializeField] GameObject mask;
    [SerializeField] ParticleSystem _system;
    [SerializeField] GameObject[] jigsaws;
    int completecount;
    int[] ran;
    private void Start()
    {
        ran = IndexRandomNum2.GetIndexRandomNum(0, jigsaws.Length);
        completecount = -1;
        AddCompletecount();
    }
    public void AddCompletecount()
    {
        completecount++;

        if (completecount == jigsaws.Length)
        {
            // The sparkle and sound play only for a nine-piece puzzle.
            if (completecount == 9)
            {
                Debug.Log("完成被子拼图");
                Singleton<AudioManager>.Instance.PlayEffect("闪亮2", false);
                _system.Play();
            }

            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(2, delegate
            {
                transform.parent.parent.GetComponent<FoodHealthMouseManager>().AddJigsaw();
                gameObject.SetActive(false);

            });

        }
        // With 9 pieces, counts 0, 3 and 6 open ran[0..2], ran[3..5] and ran[6..8] into slots 4–6,
        // and count 9 finishes. The length must be a multiple of three for ran[completecount + i]
        // to stay in range.
        if (completecount < jigsaws.Length && completecount % 3 == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                jigsaws[ran[completecount + i]].GetComponent<FoodHeathJigsaw>().OnStart(4 + i);
                jigsaws[ran[completecount + i]].SetActive(true);
            }
        }
    }
    private void Update()
    {

    }
}
