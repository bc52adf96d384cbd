/*
 * Receives calls that the native side makes by method name and turns them into a call on a managed
 * IAddCommunityMembersCallback held by CallbackCenter. Invoke matches the name and unpacks the
 * positional argument array. onAddCommunityMembers then deserializes the two JSON string arguments
 * and hands them to CallbackCenter, which picks the target by callback type and id. Failures at
 * either step are logged and not rethrown, so an error never propagates back to the native caller.
 */
using System;
using Evsarix.Bridge;
using UnityEngine;

namespace Evsarix.Membership.Bridge
{
    public class IAddCommunityMembersCallbackProxy : CallbackProxy<IAddCommunityMembersCallback>
    {
        public IAddCommunityMembersCallbackProxy() : base(sNativeClassName) {}
        private static string sNativeClassName = "evsarix.bridge.membership.AddCommunityMembersCallbackProxy";

        public override UnityEngine.AndroidJavaObject Invoke(string methodName, object[] args)
        {
            if (methodName.Equals("onAddCommunityMembers"))
            {
                DebugUtil.Log("Invoking IAddCommunityMembersCallback.onAddCommunityMembers", new object[0]);
                try
                {
                    // Arguments are read by position as two ints followed by two strings; a short
                    // array or a wrong type throws here and is only logged by the catch below.
                    onAddCommunityMembers((int)args[0], (int)args[1], (string)args[2], (string)args[3]);
                }
                catch (Exception e)
                {
                    DebugUtil.Log("Invocation error", new object[] { e });
                }
            }
            else
            {
                DebugUtil.Log("Invocation error, no such method:" + methodName, new object[0]);
            }
            // Null is returned whether the name matched or not, so the native caller can't tell
            // success from failure through the return value.
            return null;
        }

        private void onAddCommunityMembers(int callbackType, int callbackId, string callbackContext, string exception)
        {
            DebugUtil.Log("IAddCommunityMembersCallbackProxy.onAddCommunityMembers", new object[0]);
            try
            {
                CallbackContext _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
                EvsarixException _exception = JsonHelper.Deserialize<EvsarixException>(exception);
                // The lambda captures the already deserialized context and exception, so every
                // instance CallbackCenter resolves for this type and id receives the same values.
                CallbackCenter.InvokeCallback<IAddCommunityMembersCallback>(callbackType, callbackId,
                    new CallbackCenter.InvokeCallbackDelegate<IAddCommunityMembersCallback>((IAddCommunityMembersCallback instance) =>
                    {
                        instance.onAddCommunityMembers(_callbackContext, _exception);
                    }), false);
            }
            catch (Exception e)
            {
                DebugUtil.LogException(e);
            }
        }
    }
}
