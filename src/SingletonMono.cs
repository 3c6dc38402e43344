/*
 * Lazily creates T on a new GameObject that survives scene loads; unlike Singleton, it never
 * searches the scene for an existing T.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour where T:MonoBehaviour {

    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                var obj = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(obj);
                _instance = obj.AddComponent<T>();
            }

            return _instance;
        }
    }
}
