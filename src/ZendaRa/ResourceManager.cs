using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZendaRa
{
    /// <summary>
    /// Pools of reusable objects, one per path.
    /// </summary>
    public class ResourceManager
    {
        public static ResourceManager Instance
        {
            get { return Singleton<ResourceManager>.Instance; }
        }

        private Dictionary<string, Stack<GameObject>> poolDictionary = new Dictionary<string, Stack<GameObject>>();
        private Dictionary<string, int> poolSizeDictionary = new Dictionary<string, int>();

        /// <summary>
        /// Takes a returned object from path's pool, or makes a new one: from the prefab at path,
        /// or with createEmpty a new object named path. A new object gets componentType (a
        /// PoolObject) when it lacks it and runs its InitOnce. The pool keeps at most count returned
        /// objects.
        /// </summary>
        public GameObject GetObjectFromPool(string path, bool active, int count, Type componentType, bool createEmpty)
        {
            Stack<GameObject> pool = GetPool(path);
            poolSizeDictionary[path] = count;

            GameObject go = null;
            // Objects destroyed with their scene are dropped.
            while (go == null && pool.Count > 0)
            {
                go = pool.Pop();
            }

            if (go == null)
            {
                go = createEmpty ? new GameObject(path) : Object.Instantiate(Resources.Load(path) as GameObject);
                PoolObject poolObject = go.GetComponent(componentType) as PoolObject;
                if (poolObject == null)
                {
                    poolObject = go.AddComponent(componentType) as PoolObject;
                }

                poolObject.poolPath = path;
                poolObject.InitOnce();
            }

            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Hides the object and keeps it for reuse, or destroys it when its pool is full.
        /// </summary>
        public void ReturnObjectToPool(GameObject go)
        {
            string path = go.GetComponent<PoolObject>().poolPath;
            Stack<GameObject> pool = GetPool(path);
            go.SetActive(false);
            if (pool.Count < poolSizeDictionary[path])
            {
                pool.Push(go);
            }
            else
            {
                Object.Destroy(go);
            }
        }

        private Stack<GameObject> GetPool(string path)
        {
            Stack<GameObject> pool;
            if (!poolDictionary.TryGetValue(path, out pool))
            {
                pool = new Stack<GameObject>();
                poolDictionary[path] = pool;
            }

            return pool;
        }
    }
}
