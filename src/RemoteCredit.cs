/*
 * Parses a JSON array string into a list of credit records and writes the list back to JSON; null,
 * empty or unparsable input yields an empty list instead of an exception.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class RemoteCredit {
    /// <summary>
    /// With no parameterless constructor on the class, Json.NET calls this one when deserializing,
    /// matching parameter names to JSON property names.
    /// </summary>
    public RemoteCredit(string productType, string message, int quantity, string source) {
        ProductType = productType;
        Message = message;
        Quantity = quantity;
        Source = source;
    }

    public string ProductType { get; set; }
    public string Message { get; set; }
    public int Quantity { get; set; }
    public string Source { get; set; }
}

public class RemoteCreditCollection {
    public List<RemoteCredit> RemoteCreditList;

    public RemoteCreditCollection(string remoteCredits) {
        if (string.IsNullOrEmpty(remoteCredits)) {
            RemoteCreditList = new List<RemoteCredit>();
        }
        else {
            try {
                RemoteCreditList = JsonConvert.DeserializeObject<List<RemoteCredit>>(remoteCredits);
            }
            catch {
                Debug.Log("Input credits are corrupt");
                RemoteCreditList = new List<RemoteCredit>();
            }
        }
    }

    public override string ToString() {
        return JsonConvert.SerializeObject(RemoteCreditList);
    }
}
