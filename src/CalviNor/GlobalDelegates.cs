// Delegates that files outside namespace CalviNor (and without its using) declare fields, events
// or parameters of.

public delegate void TimeActionDelegate();

public delegate T GetFunction<T>(string key);

public delegate void SetFunction<T>(string key, T value);

/// <summary>
/// The TryParse shape: true and the value when the text converts.
/// </summary>
public delegate bool ConvertFuntion<T>(string s, out T value);

public delegate void LayoutUpdatedEvent();
