/*
 * Ins returns the cached component, otherwise finds one in the scene, otherwise creates a new
 * GameObject named after the type. Awake overwrites the cache, so the last instance to wake wins.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : Component
{
    protected static T _ins;

    public static T Ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = FindObjectOfType<T>();
                if (_ins == null)
                {
                    var obj = new GameObject();
                    _ins = obj.AddComponent<T>();
                    obj.name = _ins.GetType().ToString();
                }
            }

            return _ins;
        }
    }

    public static T Get() { return Ins; }

    protected virtual void Awake()
    {
        // Subclasses that override Awake must call base.Awake, as ShouBingSDK does, or Ins may
        // create a duplicate.
        _ins = this as T;
    }
}
