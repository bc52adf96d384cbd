/*
 * Holds the fixed list of store product ids, exposed statically on a MonoBehaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class PluginSettings : MonoBehaviour {

    /// <summary>
    /// Ten ids: five gem packages, three shop skills, two event bundles; readonly stops
    /// reassignment, not edits to the list.
    /// </summary>
    public static readonly List<string> ProductIds = new List<string>()
    {
        "gempackage1",
        "gempackage2",
        "gempackage3",
        "gempackage4",
        "gempackage5",
        "shopskill1",
        "shopskill2",
        "shopskill3",
        "eventbundle1",
        "eventbundle2"
    };
}
