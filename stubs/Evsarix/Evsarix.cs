// Stand-in for the core of the Evsarix SDK (namespace Evsarix): the callback marker and registry (Callbacks.add/set),
// the shared data types (CallbackContext, EvsarixException, JsonObject), the client's ready state and age rating, and
// the environment services: remote settings ("cargo", read from cargo.json in the data folder, {} when absent) and
// network connectivity (the engine's Application.internetReachability). A callback registered for one of these
// hears the current value on the next frame, as the SDK reports it once it has fetched it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Evsarix.Bridge;
using Evsarix.Unity;

namespace Evsarix
{
    public interface ICallback
    {
    }

    public class CallbackContext
    {
    }

    [BridgeObjectInfo(NativeClass = "evsarix.android.EvsarixException")]
    public class EvsarixException : Exception
    {
        public EvsarixException(string msg) : base(msg)
        {
        }

        protected EvsarixException(ObjectId objectId) : base("native exception " + objectId)
        {
        }
    }

    /// <summary>A JSON object from the SDK; ToString gives its JSON text.</summary>
    public class JsonObject
    {
        internal JsonObject(JObject value)
        {
            Value = value;
        }

        internal JObject Value { get; }

        public override string ToString()
        {
            return Value.ToString(Formatting.None);
        }
    }

    /// <summary>The callbacks registered for the SDK's events; add keeps several of a kind, set keeps one.</summary>
    public static class Callbacks
    {
        static readonly List<ICallback> registered = new List<ICallback>();

        public static void add(ICallback callback)
        {
            Dispatcher.Touch();
            registered.Add(callback);
            Registered(callback);
        }

        public static void set(ICallback callback)
        {
            Dispatcher.Touch();
            Type[] kinds = Kinds(callback.GetType());
            registered.RemoveAll(r => Kinds(r.GetType()).Intersect(kinds).Any());
            registered.Add(callback);
            Registered(callback);
        }

        internal static IEnumerable<T> Registered<T>()
        {
            return registered.OfType<T>().ToArray();
        }

        internal static void Reset()
        {
            registered.Clear();
        }

        static Type[] Kinds(Type type)
        {
            return type.GetInterfaces().Where(i => i != typeof(ICallback) && i != typeof(Evsarix.Core.ICallback)).ToArray();
        }

        /// <summary>The services that report a current value tell it to a newly registered callback.</summary>
        static void Registered(ICallback callback)
        {
            if (callback is IDetectEnvarsCargoChangeCallback cargo)
            {
                Dispatcher.Post(() => cargo.onDetectEnvarsCargoChange(Envars.Cargo()));
            }
            if (callback is IDetectNetworkConnectivityChangeCallback network)
            {
                Dispatcher.Post(() => network.onDetectNetworkConnectivityChange(Application.internetReachability != NetworkReachability.NotReachable));
            }
            if (callback is Evsarix.Analytics.IDetectGeoIpLocationChangeCallback geoIp)
            {
                Dispatcher.Post(() => geoIp.onDetectGeoIpLocationChange(Evsarix.Analytics.GeoIpLocation.Current));
            }
            if (callback is Evsarix.Virtualitem.IReceiveVirtualItemBundleMessageCallback inbox)
            {
                Dispatcher.Post(() => Evsarix.Virtualitem.VirtualItemBundleMessage.DeliverPending(inbox));
            }
        }
    }

    /// <summary>The remote settings: cargo.json in the data folder, an empty object when there is none.</summary>
    internal static class Envars
    {
        internal static JsonObject Cargo()
        {
            string path = Path.Combine(Application.persistentDataPath, "cargo.json");
            if (!File.Exists(path))
            {
                return new JsonObject(new JObject());
            }
            try
            {
                return new JsonObject(JObject.Parse(File.ReadAllText(path)));
            }
            catch (JsonException e)
            {
                UnityEngine.Debug.LogError("[Evsarix] cargo.json is not a JSON object: " + e.Message);
                return new JsonObject(new JObject());
            }
        }
    }

    public interface IDetectEnvarsCargoChangeCallback
    {
        void onDetectEnvarsCargoChange(JsonObject cargo);
    }

    public class IDetectEnvarsCargoChangeCallbackDelegates : ICallback, IDetectEnvarsCargoChangeCallback
    {
        public delegate void onDetectEnvarsCargoChangeDelegate(JsonObject cargo);

        readonly onDetectEnvarsCargoChangeDelegate m_onDetectEnvarsCargoChangeDelegate;

        public IDetectEnvarsCargoChangeCallbackDelegates(onDetectEnvarsCargoChangeDelegate _onDetectEnvarsCargoChangeDelegate)
        {
            m_onDetectEnvarsCargoChangeDelegate = _onDetectEnvarsCargoChangeDelegate;
        }

        public void onDetectEnvarsCargoChange(JsonObject cargo)
        {
            if (m_onDetectEnvarsCargoChangeDelegate != null)
                m_onDetectEnvarsCargoChangeDelegate(cargo);
        }
    }

    public interface IDetectNetworkConnectivityChangeCallback
    {
        void onDetectNetworkConnectivityChange(bool online);
    }

    public class IDetectNetworkConnectivityChangeCallbackDelegates : ICallback, IDetectNetworkConnectivityChangeCallback
    {
        public delegate void onDetectNetworkConnectivityChangeDelegate(bool online);

        readonly onDetectNetworkConnectivityChangeDelegate m_onDetectNetworkConnectivityChangeDelegate;

        public IDetectNetworkConnectivityChangeCallbackDelegates(onDetectNetworkConnectivityChangeDelegate _onDetectNetworkConnectivityChangeDelegate)
        {
            m_onDetectNetworkConnectivityChangeDelegate = _onDetectNetworkConnectivityChangeDelegate;
        }

        public void onDetectNetworkConnectivityChange(bool online)
        {
            if (m_onDetectNetworkConnectivityChangeDelegate != null)
                m_onDetectNetworkConnectivityChangeDelegate(online);
        }
    }

    public enum AgeRating
    {
        Adult,
        Child
    }

    public static class EvsarixClient
    {
        /// <summary>The stand-in has nothing to fetch before it can serve, so it is ready at once.</summary>
        public static bool isReady()
        {
            return true;
        }

        public static void setAgeRating(AgeRating rating)
        {
            DebugUtil.Log("age rating " + rating);
        }
    }
}

namespace Evsarix.Core
{
    public interface ICallback : Evsarix.ICallback
    {
    }
}
