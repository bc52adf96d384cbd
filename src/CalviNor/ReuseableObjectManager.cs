/*
 * Pools spawned GameObjects by prefab name in one static map, treating an inactive instance as
 * free. Callers give an object back by deactivating it. Instantiate then reactivates a free one at
 * the new pose, or clones the prefab and adds the clone to the list. The name-based overloads
 * clone the first pooled instance or load the prefab from Resources, and the parent overload
 * places the result under a transform. Flush destroys pooled instances, Clear forgets them without
 * destroying them, and Delete also removes the name's key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CalviNor
{
    /// <summary>
    /// 管理可重複使用的物件
    /// </summary>
    public static class ReuseableObjectManager
    {
        /// <summary>
        /// Keyed by prefab.name, so two prefabs that share a name share one list.
        /// </summary>
        private static Dictionary<string, List<GameObject>> _objectPool = new Dictionary<string, List<GameObject>>();

        public static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            //尋找是否已在池中
            if (_objectPool.ContainsKey(prefab.name))
            {
                List<GameObject> poolObjects = _objectPool[prefab.name];

                for (int i = 0; i < poolObjects.Count; i++)
                {
                    // Destroyed objects compare equal to null through Unity's overloaded ==, so
                    // they are dropped. Stepping i back keeps the next entry from being skipped:
                    // with [dead, A], i=0 removes dead, i goes to -1, the loop brings it to 0 and
                    // A is checked.
                    if (poolObjects[i] == null)
                    {
                        poolObjects.RemoveAt(i);
                        i--;
                        continue;
                    }
                        
                    //發現未被使用的則直接利用
                    if (poolObjects[i].activeSelf == false)
                    {
                        // Reused objects get the pose as world values, like new clones.
                        poolObjects[i].transform.position = position;
                        poolObjects[i].transform.rotation = rotation;
                        poolObjects[i].gameObject.SetActive(true);

                        return poolObjects[i];
                    }
                }

                //全部用完了則產生新的
                var insObj = GameObject.Instantiate(prefab, position, rotation) as GameObject;
                // The new clone joins the pool, so it becomes reusable once it is deactivated.
                poolObjects.Add(insObj);
                return insObj;
            }

            //若尚未在池中則創建之
            else
            {
                List<GameObject> newPoolObjects = new List<GameObject>();
                var insObj = GameObject.Instantiate(prefab, position, rotation) as GameObject;
                newPoolObjects.Add(insObj);
                _objectPool.Add(prefab.name, newPoolObjects);

                return insObj;
            }
        }

        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation)
        {
            if (_objectPool.ContainsKey(prefabName))
            {
                try
                {
                    // Uses the first pooled instance as the template. If the list is empty (after
                    // Clear, for example), the index throws and the catch loads the prefab from
                    // Resources instead.
                    return Instantiate(_objectPool[prefabName][0], position, rotation);
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.Message);
                    Debug.Log("Cannot find prefab: " + prefabName);
                    return Instantiate(Resources.Load(prefabName) as GameObject, position, rotation);
                }
            }
            else
            {
                try
                {
                    // A missing path gives null from Resources.Load, and reading prefab.name then
                    // throws, so the catch returns null.
                    return Instantiate(Resources.Load(prefabName) as GameObject, position, rotation);
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.Message);
                    Debug.Log("Cannot find prefab: " + prefabName);
                    return null;
                }
            }
        }

        public static GameObject Instantiate(string prefabName, Transform parent)
        {
            // Spawns at the origin and then parents the object, resetting scale and local position
            // so it sits at the parent's origin.
            GameObject tmp = Instantiate(prefabName, Vector3.zero, Quaternion.identity);
            tmp.transform.SetParent(parent);
            tmp.transform.localScale = Vector3.one;
            tmp.transform.localPosition = Vector3.zero;

            return tmp;
        }

        /// <summary>
        /// 重置 Pool Objects
        /// </summary>
        /// <param name="remainingObjectsNumber">保留幾個物件</param>
        public static bool Flush(string prefabName, uint remainingObjectsNumber = 0)
        {
            if (_objectPool.ContainsKey(prefabName) == false)
            {
                return false;
            }

            List<GameObject> poolObjects = _objectPool[prefabName];
            // Walks backwards so RemoveAt does not shift entries that are still to be visited.
            for (int i = poolObjects.Count-1; i>=0; i--)
            {
                if (poolObjects[i] == null)
                {
                    poolObjects.RemoveAt(i);
                    continue;
                }

                // remainingObjectsNumber only acts as a switch: 0 destroys every instance, and any
                // other value destroys every inactive instance and keeps the active ones.
                if (remainingObjectsNumber == 0 || poolObjects[i].activeSelf == false)
                {
                    GameObject.Destroy(poolObjects[i]);
                    poolObjects.RemoveAt(i);
                }
            }

            return true;
        }

        public static bool Clear(string prefabName)
        {
            if (_objectPool.ContainsKey(prefabName) == false)
            {
                return false;
            }

            // The instances stay in the scene but are no longer tracked; the key stays with an
            // empty list.
            _objectPool[prefabName].Clear();

            return true;
        }

        public static bool Delete(string prefabName)
        {
            if (Clear(prefabName) == false)
            {
                return false;
            }

            // Removing the key makes the next Instantiate for this name start a fresh list.
            _objectPool.Remove(prefabName);

            return true;
        }
    }
}
