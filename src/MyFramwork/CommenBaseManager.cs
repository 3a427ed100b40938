/*
 * Lazily creates one shared T through its parameterless constructor on the first GetInstance call
 * and returns that same object afterwards.
 */
using UnityEngine;
namespace MyFramwork
{
    public class CommenBaseManager<T> where T : new()
    {

        private static T _instance;
        public static T GetInstance()
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
