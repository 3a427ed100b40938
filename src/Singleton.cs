/*
 * Gives a MonoBehaviour type T one instance. instance and getMe return it, creating it on first use
 * on a new GameObject named after T. It is not kept across scene loads; types that must persist call
 * DontDestroyOnLoad themselves. Once the object is destroyed the stored reference compares equal to
 * null, so the next call creates a fresh instance.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject obj = new GameObject(typeof(T).Name);
                // AddComponent runs Awake, which may already have stored the new component.
                _instance = obj.AddComponent<T>();
            }
            return _instance;
        }
    }

    public static T getMe()
    {
        return instance;
    }

    protected virtual void Awake()
    {
        // An instance placed in a scene registers itself unless a live one already exists.
        if (_instance == null)
        {
            _instance = this as T;
        }
    }
}
