/*
 * Gives any class with a public parameterless constructor one shared instance, created lazily on
 * the first read of Instance. Double-checked locking keeps two threads from both creating it, and
 * the outer check avoids taking the lock once the instance exists.
 */
using UnityEngine;

public class SingletonNormal<T> where T : class, new()
{
    private static readonly object locker = new object();
    private static T _instance;

    public SingletonNormal()
    {

    }

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (locker)
                {
                    if (_instance == null)
                    {
                        _instance = new T();
                    }
                }
            }
            return _instance;
        }
    }
}
