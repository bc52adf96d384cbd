using UnityEngine;
using System.Collections.Generic;

namespace CalviNor
{
    /// <summary>
    /// Holds the resources in editor and allows to quickly get the list of assets that need to be downloaded to the device
    /// </summary>
    public class ResourcesBundle : MonoBehaviour
    {
        /// <summary>
        /// A name grouping the assets in this bundle; the default is "common".
        /// </summary>
        public string resTag = "common";
        public List<Object> res = new List<Object>();
    }
}
