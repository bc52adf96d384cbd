// Stand-in for SimpleJSON.JSONNode: a view on a Newtonsoft.Json token; a missing key reads as a node equal to null.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public abstract class JSONNode
    {
        /// <summary>
        /// Every node in this stub is read-only, whereas SimpleJSON's indexers and As properties
        /// can also be set, which creates keys or values.
        /// </summary>
        public virtual JSONNode this[string aKey]
        {
            get { return new JSONMissing(); }
        }

        public virtual JSONNode this[int aIndex]
        {
            get { return new JSONMissing(); }
        }

        public virtual string Value
        {
            get { return ""; }
        }

        public int AsInt
        {
            get { return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0; }
        }

        public long AsLong
        {
            get { return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v : 0L; }
        }

        public float AsFloat
        {
            get { return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f; }
        }

        public bool AsBool
        {
            get { return bool.TryParse(Value, out bool v) ? v : !string.IsNullOrEmpty(Value); }
        }

        public virtual JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        public virtual JSONClass AsObject
        {
            get { return this as JSONClass; }
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (b == null && a is JSONMissing)
            {
                return true;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        internal static JSONNode Wrap(JToken token)
        {
            switch (token)
            {
                case JObject o:
                    return new JSONClass(o);
                case JArray a:
                    return new JSONArray(a);
                case JValue v when v.Type != JTokenType.Null && v.Type != JTokenType.Undefined:
                    return new JSONData(v);
                default:
                    return new JSONMissing();
            }
        }
    }
}
