/*
 * Exposes the bundle's version text and build number as fixed static strings.
 */
using UnityEngine;
using CalviNor;

public static class CurrentBundleVersion
{
    public static readonly string version = "1.0.0";
    public static readonly string buildNumber = "5";
    
}
