/*
 * Keeps loaded Unity objects indexed three ways: by object name, by tag to a list of objects, and
 * from each object back to its tag, so a whole feature's resources can be released at once.
 * Objects come in one at a time, or from a ResourcesBundle prefab loaded from Resources (directly
 * or in a coroutine), whose res list is filed under its resTag. Every removal goes through
 * RemoveResource, which updates all three maps together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace CalviNor
{
    /// <summary>
    /// Resources.Load 這種方法將資源加入 Resources Manager
    /// 讓屬於同一個遊戲功能的資源,可以佔有一個 Tag,並移掉這個 Tag
    /// </summary>
    public class ResourcesManager : Singleton<ResourcesManager>
    {
        protected string commonKey = "common";

        /// <summary>
        /// Name lookup: a later object with the same name overwrites the earlier entry, so only the
        /// last one is found by name.
        /// </summary>
        Dictionary<string, Object> resourcesDict = new Dictionary<string, Object>();
        Dictionary<string, List<Object>> tagDict = new Dictionary<string, List<Object>>();
        /// <summary>
        /// Holds one tag per object; adding the object again under another tag replaces it here,
        /// while the earlier tag's list keeps its entry.
        /// </summary>
        Dictionary<Object, string> objectToTagDict = new Dictionary<Object, string>();

        /// <summary>
        /// 添加 Resource
        /// </summary>
        public void AddResource(Object obj, string tag = "")
        {
            //插入到 resourcesDict
            resourcesDict[obj.name] = obj as Object;
            
            //插入到 tagDict
            if(!string.IsNullOrEmpty(tag))
            {
                // The list for a tag is created on first use; adding the same object twice under
                // one tag puts it in the list twice.
                List<Object> lst = null;
                if (tagDict.TryGetValue(tag, out lst) == false)
                {
                    lst = new List<Object>();
                    tagDict[tag] = lst;
                }
                lst.Add(obj);

                objectToTagDict[obj] = tag;
            }
        }

        /// <summary>
        /// 添加指定 Resources資源包含的 Resource
        /// </summary>
        public void AddResources(string resourcesBundlePath)
        {
            // The asset at this path must be a GameObject carrying a ResourcesBundle component.
            var loadResource = Resources.Load(resourcesBundlePath);

            GameObject resBundleRes = loadResource as GameObject;

            AddResources(resBundleRes.GetComponent<ResourcesBundle>());
        }

        /// <summary>
        /// 添加指定 Resources資源包含的 Resource With Coroutine
        /// </summary>
        public IEnumerator AddResourcesAsync(string resourcesBundlePath)
        {
            var loadResource = Resources.LoadAsync(resourcesBundlePath);

            // Waits until the load request finishes, so the caller must run this with
            // StartCoroutine for the bundle to be added.
            yield return loadResource;

            AddResources((loadResource.asset as GameObject).GetComponent<ResourcesBundle>());
        }

        /// <summary>
        /// 添加資源包中的 Resource
        /// </summary>
        public void AddResources(ResourcesBundle bundle)
        {
            AddResources(bundle.res, bundle.resTag);
        }

        /// <summary>
        /// With an empty or null tag, the items go into the name lookup only and can't be released
        /// by tag.
        /// </summary>
        public void AddResources(IEnumerable<Object> collections, string tag)
        {
            foreach (Object item in collections)
            {
                AddResource(item, tag);
            }
        }
        /// <summary>
        /// 移除 Resource
        /// </summary>
        public bool RemoveResource(Object obj)
        {
            //清除 tagDict 中的資源,以及 objectToTagDict
            string tag;
            // Tagged objects leave their tag list and the reverse map first; the return value
            // reports only whether the name entry for this object existed.
            if (objectToTagDict.TryGetValue(obj, out tag))
            {
                tagDict[tag].Remove(obj);
                objectToTagDict.Remove(obj);
            }

            //清除 resourcesDict
            Object current;
            if (resourcesDict.TryGetValue(obj.name, out current) && object.ReferenceEquals(current, obj))
                return resourcesDict.Remove(obj.name);
            return false;
        }

        /// <summary>
        /// 移除 Resource By Name
        /// </summary>
        public bool RemoveResourceByName(string name)
        {
            // The name must be registered, or the dictionary indexer throws KeyNotFoundException.
            return RemoveResource(resourcesDict[name]);
        }


        /// <summary>
        /// 清除擁有特定 Tag 的資源
        /// </summary>
        public bool RemoveResourcesByTag(string tag)
        {
            List<Object> lst;
            if (tagDict.TryGetValue(tag, out lst))
            {
                // Iterates over a copy because RemoveResource removes items from lst, and changing
                // a list while enumerating it throws.
                foreach (Object item in new List<Object>(lst))
                {
                    RemoveResource(item as Object);
                }

                return tagDict.Remove(tag);
            }

            return false;
        }

        /// <summary>
        /// 移除
        /// </summary>
        public void RemoveResources(IEnumerable<Object> collections)
        {
            foreach (Object item in collections)
            {
                RemoveResource(item);
            }
        }

        /// <summary>
        /// 卸載全部資源
        /// </summary>
        public void RemoveAllResources()
        {
            // Only drops references in all three maps; no asset is destroyed or unloaded here.
            resourcesDict.Clear();
            tagDict.Clear();
            objectToTagDict.Clear();
        }
    }
}
