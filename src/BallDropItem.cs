/*
 * Spawns num random prefabs from _items at the transform's current position, one every 0.35 to 0.6
 * s, each thrown upward; OnDestroy stops the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallDropItem : MonoBehaviour {

    [SerializeField] GameObject[] _items;

    void Start() {

    }

    private void OnDestroy() {
        StopAllCoroutines();
    }

    public void StartDropItem(Transform trans ,int num) {
        StartCoroutine(DropItem(trans, num));
    }

    IEnumerator DropItem(Transform trans,int num) {
        for (int i = 0; i < num; i++) {
            int ranNum = Random.Range(0, _items.Length);

            GameObject go = Instantiate(_items[ranNum]);
            go.transform.position = trans.position;
            // The integer Random.Range gives a sideways factor of -2 to 1.
            go.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-2, 2), 3) * 110);
            yield return new WaitForSeconds(Random.Range(0.35f, 0.6f));
        }
    }
}
