// Stand-in for the SDK's Unity-side dispatcher: the native side answers later, and its answers reach the game on the
// engine's frames through one kept object ("Evsarix") whose Update runs what is due. With no engine running there are
// no frames, so an answer runs at once. A new engine start (the object was destroyed with the old engine) is a new app
// process: the SDK's state from the old one is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;
using Evsarix.Bridge;
using Evsarix.Bridge.Impl;

namespace Evsarix.Unity
{
    internal sealed class Dispatcher : MonoBehaviour
    {
        static Dispatcher instance;
        static bool hadInstance;
        static readonly List<KeyValuePair<float, Action>> queue = new List<KeyValuePair<float, Action>>();

        /// <summary>Runs the action on a frame at least delay seconds (real time) from now.</summary>
        internal static void Post(Action action, float delay = 0f)
        {
            Touch();
            if (!Engine.Running)
            {
                action();
                return;
            }
            queue.Add(new KeyValuePair<float, Action>(Time.realtimeSinceStartup + delay, action));
        }

        /// <summary>Called on each entry into the SDK: starts the dispatcher, and a fresh SDK on a new engine start.</summary>
        internal static void Touch()
        {
            if (!Engine.Running || instance != null)
            {
                return;
            }
            if (hadInstance)
            {
                queue.Clear();
                Callbacks.Reset();
                CallbackCenter.Reset();
                Device.Reset();
                Evsarix.Appevent.AppEvents.Reported.Clear();
                Evsarix.Purchase.Billing.Reset();
            }
            hadInstance = true;
            var go = new GameObject("Evsarix");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<Dispatcher>();
        }

        void Update()
        {
            // What falls due now runs now; what those answers post waits for a later frame.
            float now = Time.realtimeSinceStartup;
            List<KeyValuePair<float, Action>> due = queue.FindAll(item => item.Key <= now + 1e-4f);
            queue.RemoveAll(item => item.Key <= now + 1e-4f);
            foreach (KeyValuePair<float, Action> item in due)
            {
                try
                {
                    item.Value();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
            }
        }
    }
}
