// Stand-in for the Evsarix bridge's CallbackCenter and CallbackProxy: a callback set on a command is kept here under an
// int id that the native side holds; a native answer lands in the command's CallbackProxy (an AndroidJavaProxy found by
// its Java class name), which hands it to the inline callback, to the callbacks registered with Callbacks.add/set, or both.
using System.Collections.Generic;
using UnityEngine;
using Evsarix.Bridge.Impl;

namespace Evsarix.Bridge
{
    public static class CallbackCenter
    {
        /// <summary>Who a native answer goes to (its callbackType).</summary>
        internal const int Inline = 0, Registered = 1, InlineAndRegistered = 2;

        static readonly Dictionary<int, object> inlineCallbacks = new Dictionary<int, object>();
        static int lastId;

        public delegate void InvokeCallbackDelegate<T>(T instance);

        public static int RegisterInlineCallback<T>(T callback)
        {
            if (callback == null)
            {
                return 0;
            }
            inlineCallbacks[++lastId] = callback;
            return lastId;
        }

        public static T GetInlineCallback<T>(int callbackId)
        {
            object callback;
            return inlineCallbacks.TryGetValue(callbackId, out callback) && callback is T ? (T)callback : default(T);
        }

        public static void InvokeCallback<T>(int callbackType, int callbackId, InvokeCallbackDelegate<T> invoke, bool removeInline = false)
        {
            T inline = GetInlineCallback<T>(callbackId);
            if (callbackType != Registered && inline != null)
            {
                invoke(inline);
            }
            if (callbackType != Inline)
            {
                foreach (T callback in Callbacks.Registered<T>())
                {
                    if (!ReferenceEquals(callback, inline))
                    {
                        invoke(callback);
                    }
                }
            }
            if (removeInline)
            {
                inlineCallbacks.Remove(callbackId);
            }
        }

        internal static void Reset()
        {
            inlineCallbacks.Clear();
        }
    }

    public abstract class CallbackProxy<T> : AndroidJavaProxy
    {
        /// <summary>The proxy stands for the Java class of that name, so the device finds it by the name.</summary>
        protected CallbackProxy(string nativeClassName) : base(nativeClassName)
        {
            Device.RegisterProxy(nativeClassName, this);
        }
    }
}
