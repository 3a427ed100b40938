/*
 * The managers' singleton: MonoSingleton under the names its callers use. instance and getMe return
 * the live instance, creating it on first use on a new GameObject named after T. It is not kept
 * across scene loads; types that must persist call DontDestroyOnLoad themselves, and once the object
 * is destroyed the next call creates a fresh instance.
 */
using UnityEngine;

public class Singleton<T> : MonoSingleton<T> where T : Component
{
    public static T instance => Ins;

    public static T getMe()
    {
        return Ins;
    }
}
