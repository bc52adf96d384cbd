/*
 * Lets Unity serialize a Dictionary by copying its pairs into two parallel lists before
 * serialization and rebuilding the dictionary from them after deserialization.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
    [SerializeField]
    private List<TKey> _keys;
    [SerializeField]
    private List<TValue> _values;

    public void OnBeforeSerialize()
    {
        _keys = new List<TKey>(Count);
        _values = new List<TValue>(Count);
        foreach (var keyValuePair in this)
        {
            _keys.Add(keyValuePair.Key);
            _values.Add(keyValuePair.Value);
        }
    }

    public void OnAfterDeserialize()
    {
        Clear();
        // Extra entries in the longer list are dropped, and a repeated key makes Add throw.
        for (int i = 0; i != Mathf.Min(_keys.Count, _values.Count); ++i)
            Add(_keys[i], _values[i]);
    }
}
