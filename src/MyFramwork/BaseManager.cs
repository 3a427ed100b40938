/*
 * Gives each component type T a single instance, created on demand on a GameObject named after T
 * that is kept across scene loads.
 */
using UnityEngine;
namespace MyFramwork
{
    public class BaseManager<T> : MonoBehaviour where T:Component
    {
        private static T _instance;
        public static T Getinstance()
        {
            if(_instance == null)
            {
                GameObject obj = new GameObject();
                obj.name = typeof(T).ToString();
                DontDestroyOnLoad(obj);
                _instance = obj.AddComponent<T>();
            }
            return _instance;
        }
        private void Awake()
        {
            // Each Awake overwrites the stored instance, so the copy that awakened most recently
            // is the one Getinstance returns.
            _instance = this as T;
        }
    }

}
