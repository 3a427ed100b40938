/*
 * Recycles GameObjects per resource name. PushPool deactivates an object and stores it under that
 * name. GetObj hands back the oldest stored object that still exists, or it instantiates a fresh
 * copy from Resources when none is stored.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MyFramwork
{
    public class PoolManager : BaseManager<PoolManager>
    {

        public BaseDic<string, List<GameObject>> poolDic = new BaseDic<string,List<GameObject>>();

        public GameObject GetObj(string name)
        {
            GameObject gameObject = null;
            // Objects destroyed with an earlier scene compare equal to null; they are dropped, not
            // handed back.
            if (poolDic.TryGetValue(name, out List<GameObject> stored)) stored.RemoveAll(o => o == null);
            if(poolDic.TryGetValue(name,out List<GameObject> list) && list.Count > 0)
            {
                gameObject = list[0];
                list.RemoveAt(0);
            }
            else
            {
                gameObject = Instantiate(Resources.Load<GameObject>(name));
                // Naming the copy after its resource path lets callers pass gameObject.name back
                // to PushPool, so the object reaches the same list.
                gameObject.name = name;
            }
            gameObject.SetActive(true);
            return gameObject;
        }
        public void PushPool(string name,GameObject gameObject)
        {
            gameObject.SetActive(false);
            if (poolDic.TryGetValue(name, out List<GameObject> list))
            {               
                list.Add(gameObject);
            }
            else
            {
                poolDic.Add(name, new List<GameObject>() { gameObject });
            }
        }

    }
}
