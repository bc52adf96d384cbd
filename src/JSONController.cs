using Newtonsoft.Json;

/// <summary>
/// Reads the JSON tables into data classes.
/// </summary>
public static class JSONController
{
    public static T DeserializeObject<T>(string json)
    {
        return JsonConvert.DeserializeObject<T>(json);
    }
}
