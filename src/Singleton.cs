/*
 * Gives one lazily found or created instance per component type T: the getter reuses a cached
 * instance, else searches the scene, else adds T to a new GameObject named after the type.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
            }

            if (instance == null)
            {
                GameObject obj = new GameObject(typeof(T).ToString());
                instance = obj.AddComponent<T>();
            }

            // Outside play mode in the editor, the instance is destroyed and null is returned.
            if (Application.isEditor && !Application.isPlaying)
            {
                Destroy(instance);
                instance = null;
            }

            return instance;
        }
    }

    protected void RemoveInstance()
    {
        Destroy(instance);
        instance = null;
    }

    public static bool exists
    {
        // Reads the cache without creating anything; the setter does nothing.
        get { return instance != null; }
        set { }
    }
}
