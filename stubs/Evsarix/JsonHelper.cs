// Stand-in for the Evsarix bridge's JsonHelper (on Newtonsoft.Json): the JSON form of values crossing the bridge. A
// proxy travels as {"nativeClass", "objectId"} and an exception as {"nativeClass", "message"}; on the way back the
// C# class tagged [BridgeObjectInfo] with that native class is built. A wrapped reply is {"kind", "value"|"exception"}.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Evsarix.Bridge
{
    public static class JsonHelper
    {
        static readonly Dictionary<string, Type> typesByNativeClass = new Dictionary<string, Type>();

        public static string Serialize(object value)
        {
            return ToToken(value).ToString(Formatting.None);
        }

        public static T Deserialize<T>(string json)
        {
            if (json == null)
            {
                return default(T);
            }
            return (T)FromToken(JToken.Parse(json), typeof(T));
        }

        public static BridgeResult<T> DeserializeBridgeResult<T>(string json)
        {
            JObject reply = JObject.Parse(json);
            if ((string)reply["kind"] == "Exception")
            {
                var exception = (EvsarixException)FromToken(reply["exception"], typeof(EvsarixException));
                return new BridgeResult<T>(BridgeResult<T>.Type.Exception, default(T), exception);
            }
            return new BridgeResult<T>(BridgeResult<T>.Type.Value, (T)FromToken(reply["value"], typeof(T)), null);
        }

        internal static JToken ToToken(object value)
        {
            switch (value)
            {
                case null:
                    return JValue.CreateNull();
                case BridgeObject proxy:
                    return new JObject { ["nativeClass"] = NativeClassOf(proxy.GetType()), ["objectId"] = proxy.GetObjectId().value };
                case EvsarixException exception:
                    return new JObject { ["nativeClass"] = NativeClassOf(exception.GetType()), ["message"] = exception.Message };
                case JsonObject json:
                    return json.Value.DeepClone();
                case string text:
                    return new JValue(text);
                case IDictionary dictionary:
                    return JToken.FromObject(dictionary);
                case IEnumerable list:
                    return new JArray(list.Cast<object>().Select(ToToken));
                default:
                    return JToken.FromObject(value);
            }
        }

        internal static object FromToken(JToken token, Type type)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(JsonObject))
            {
                return new JsonObject((JObject)token);
            }
            if (typeof(EvsarixException).IsAssignableFrom(type))
            {
                Type exceptionType = TypeOf((string)token["nativeClass"], type) ?? type;
                return Activator.CreateInstance(exceptionType, (string)token["message"]);
            }
            if (typeof(BridgeObject).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract)
            {
                Type proxyType = TypeOf((string)token["nativeClass"], type) ?? (type.IsInterface || type.IsAbstract ? null : type);
                if (proxyType == null)
                {
                    return null;
                }
                var objectId = (ObjectId)(long)token["objectId"];
                return Activator.CreateInstance(proxyType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { objectId }, null);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type elementType = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (JToken element in (JArray)token)
                {
                    list.Add(FromToken(element, elementType));
                }
                return list;
            }
            return token.ToObject(type);
        }

        internal static string NativeClassOf(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                var info = t.GetCustomAttribute<BridgeObjectInfoAttribute>(false);
                if (info != null)
                {
                    return info.NativeClass;
                }
            }
            return null;
        }

        /// <summary>The C# class tagged with the native class, when it fits the expected type.</summary>
        static Type TypeOf(string nativeClass, Type expected)
        {
            if (nativeClass == null)
            {
                return null;
            }
            Type type;
            if (!typesByNativeClass.TryGetValue(nativeClass, out type))
            {
                // Assemblies load as the game runs, so a miss looks again.
                foreach (Type t in AppDomain.CurrentDomain.GetAssemblies().SelectMany(LoadableTypes))
                {
                    var info = t.GetCustomAttribute<BridgeObjectInfoAttribute>(false);
                    if (info != null && info.NativeClass != null)
                    {
                        typesByNativeClass[info.NativeClass] = t;
                    }
                }
                typesByNativeClass.TryGetValue(nativeClass, out type);
            }
            return type != null && expected.IsAssignableFrom(type) ? type : null;
        }

        internal static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
