/*
 * On start, shows a leftward move hint at the world origin through the Tips_Touch singleton.
 * OnClick logs the first payload value of a message whose key is test1.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public GameObject[] pp;
    private void Awake()
    {
        
    }

    private void OnClick(MessageEntity msgEntity)
    {
        switch (msgEntity.Key)
        {
            case "test1":
                Debug.Log(msgEntity.Value[0]);
                break;
        }
    }
    // Use this for initialization
    void Start()
    {
        Vector2[] vector2 = new Vector2[pp.Length];
        for (int i = 0; i < pp.Length; i++)
        {
            vector2[i] = pp[i].transform.position;
        }
        Singleton<Tips_Touch>.Instance.Show(Vector2.zero,MoveType.left);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
