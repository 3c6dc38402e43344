/*
 * Once at start, this shows the finger hint at _mousepoint's position, passing 1.5 and true to
 * ShowFinger.
 */
using UnityEngine;

public class FoodHeathFingerTips : MonoBehaviour
{
    [SerializeField] GameObject _mousepoint;
    private void Start()
    {
        Singleton<Finger_Tips>.Instance.ShowFinger(_mousepoint.transform.position, 1.5f, true);
    }
    private void Update()
    {

    }
}
