/*
 * Takes the native onUpdateMemberProfile call and passes it on to the C#
 * IUpdateMemberProfileCallback that asked for it. Invoke matches the method name and reads four
 * positional arguments. It then calls the private handler. The handler deserializes the context
 * and exception from JSON and has CallbackCenter run the listener chosen by callback type and id.
 * Any exception on the way is logged and swallowed, so the native side always receives null.
 */
using Evsarix.Bridge;
using System;
using UnityEngine;

namespace Evsarix.Membership.Bridge
{
    public class IUpdateMemberProfileCallbackProxy : CallbackProxy<IUpdateMemberProfileCallback>
    {
        public IUpdateMemberProfileCallbackProxy()
            : base(sNativeClassName)
        {
        }

        private static string sNativeClassName = "evsarix.bridge.membership.UpdateMemberProfileCallbackProxy";

        public override AndroidJavaObject Invoke(string methodName, object[] args)
        {
            // The method name must match exactly; otherwise the call is only logged.
            if (methodName.Equals("onUpdateMemberProfile"))
            {
                DebugUtil.Log("Invoking IUpdateMemberProfileCallback.onUpdateMemberProfile");
                try
                {
                    // Index 0 and 1 must hold boxed ints and index 2 and 3 strings. A mismatch
                    // throws an invalid-cast or index error, which the catch logs.
                    onUpdateMemberProfile((int)args[0], (int)args[1], (string)args[2], (string)args[3]);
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

        private void onUpdateMemberProfile(int callbackType, int callbackId, String callbackContext, String exception)
        {
            DebugUtil.Log("IUpdateMemberProfileCallbackProxy.onUpdateMemberProfile");
            try
            {
                /* input transformation */CallbackContext _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
                EvsarixException _exception = JsonHelper.Deserialize<EvsarixException>(exception);
                /* invocation */CallbackCenter.InvokeCallback<IUpdateMemberProfileCallback>(callbackType, callbackId, delegate(IUpdateMemberProfileCallback instance) {
                    instance.onUpdateMemberProfile(_callbackContext, _exception);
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
