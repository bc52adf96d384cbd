/*
 * Copies each key of a SimpleJSON object, in the object's enumeration order, into a fresh
 * dictionary, storing either the value's text or SimpleJSON's bool reading of it; an empty object
 * gives an empty dictionary.
 */
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Copies a flat JSON object into a dictionary (PluginWrapper's remote tables).
/// </summary>
public static class JSONClassExtensions
{
    public static Dictionary<string, string> GetDictionaryStringString(this JSONClass json)
    {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        foreach (KeyValuePair<string, JSONNode> pair in json)
        {
            dictionary[pair.Key] = pair.Value.Value;
        }
        return dictionary;
    }

    public static Dictionary<string, bool> GetDictionaryStringBool(this JSONClass json)
    {
        Dictionary<string, bool> dictionary = new Dictionary<string, bool>();
        foreach (KeyValuePair<string, JSONNode> pair in json)
        {
            dictionary[pair.Key] = pair.Value.AsBool;
        }
        return dictionary;
    }
}
