/*
 * Takes the native onRemoveFriends call and passes it on to the C# IRemoveFriendsCallback
 * registered for it. The native side calls Invoke with a method name and a positional argument
 * array. Invoke unpacks the arguments and hands them to the private handler. The handler turns the
 * JSON strings into objects and asks CallbackCenter to run the matching listener. The static
 * native class name given to the base constructor links this proxy to its Java counterpart. Errors
 * in either step are logged and never rethrown.
 */
using Evsarix.Bridge;
using System;
using UnityEngine;

namespace Evsarix.Membership.Bridge
{
    public class IRemoveFriendsCallbackProxy : CallbackProxy<IRemoveFriendsCallback>
    {
        public IRemoveFriendsCallbackProxy()
            : base(sNativeClassName)
        {
        }

        private static string sNativeClassName = "evsarix.bridge.membership.RemoveFriendsCallbackProxy";

        /// <summary>
        /// Only the name onRemoveFriends is handled. Any other name is logged and ignored, and the
        /// native caller gets null back in every case.
        /// </summary>
        public override AndroidJavaObject Invoke(string methodName, object[] args)
        {
            if (methodName.Equals("onRemoveFriends"))
            {
                DebugUtil.Log("Invoking IRemoveFriendsCallback.onRemoveFriends");
                try
                {
                    // Arguments are read by position: callback type, callback id, context JSON,
                    // exception JSON. A short array or a value of another type throws here and is
                    // logged by the catch below.
                    onRemoveFriends((int)args[0], (int)args[1], (string)args[2], (string)args[3]);
                }
                catch (Exception e)
                {
                    DebugUtil.Log("Invocation error", e);
                }
            }
            else
            {
                DebugUtil.Log("Invocation error, no such method:" + methodName);
            }
            return null;
        }

        private void onRemoveFriends(int callbackType, int callbackId, String callbackContext, String exception)
        {
            DebugUtil.Log("IRemoveFriendsCallbackProxy.onRemoveFriends");
            try
            {
                /* input transformation */CallbackContext _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
                EvsarixException _exception = JsonHelper.Deserialize<EvsarixException>(exception);
                /* invocation */CallbackCenter.InvokeCallback<IRemoveFriendsCallback>(callbackType, callbackId, delegate(IRemoveFriendsCallback instance) {
                    instance.onRemoveFriends(_callbackContext, _exception);
                }, false);
                /* no output transformation */
            }
            catch (Exception e)
            {
                DebugUtil.LogException(e);
            }
        }
    }
}
