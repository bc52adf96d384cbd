// Stand-in for the Evsarix bridge's SerializationHelper: enums cross as ints, dates as Java milliseconds since 1970
// (UTC), URIs as text.
using System;

namespace Evsarix.Bridge
{
    public static class SerializationHelper
    {
        public static int Serialize<T>(T value) where T : struct, Enum
        {
            return Convert.ToInt32(value);
        }

        public static long Serialize(DateTime value)
        {
            return new DateTimeOffset(value.ToUniversalTime()).ToUnixTimeMilliseconds();
        }

        public static string Serialize(Uri value)
        {
            return value == null ? null : value.ToString();
        }

        public static T Deserialize<T>(int value) where T : struct, Enum
        {
            return (T)Enum.ToObject(typeof(T), value);
        }

        public static T Deserialize<T>(long value)
        {
            return (T)(object)DateTimeOffset.FromUnixTimeMilliseconds(value).UtcDateTime;
        }

        public static T Deserialize<T>(string value)
        {
            return (T)(object)(value == null ? null : new Uri(value));
        }
    }
}
