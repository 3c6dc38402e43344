/*
 * Once at start, this moves the object to one of the first two entries of point. Random.Range with
 * int bounds excludes the maximum, so only index 0 or 1 can be chosen.
 */
using UnityEngine;

public class FoodHeathPoint : MonoBehaviour
{
    [SerializeField] GameObject[] point;
    private void Start()
    {
        transform.position = point[Random.Range(0, 2)].transform.position;
    }
    private void Update()
    {

    }
}
