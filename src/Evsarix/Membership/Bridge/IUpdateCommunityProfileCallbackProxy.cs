/*
 * Takes the native onUpdateCommunityProfile call and passes it on to the C#
 * IUpdateCommunityProfileCallback registered for it. Invoke unpacks five positional arguments: the
 * callback type and id, then JSON for the community, the context and the exception. The private
 * handler decodes them into a Community, a CallbackContext and an EvsarixException. It then asks
 * CallbackCenter to run the listener picked by type and id. Exceptions are logged and never
 * rethrown.
 */
using Evsarix.Bridge;
using System;
using UnityEngine;

namespace Evsarix.Membership.Bridge
{
    public class IUpdateCommunityProfileCallbackProxy : CallbackProxy<IUpdateCommunityProfileCallback>
    {
        public IUpdateCommunityProfileCallbackProxy()
            : base(sNativeClassName)
        {
        }

        private static string sNativeClassName = "evsarix.bridge.membership.UpdateCommunityProfileCallbackProxy";

        /// <summary>
        /// Null is returned for every method name. A name other than onUpdateCommunityProfile is
        /// only logged.
        /// </summary>
        public override AndroidJavaObject Invoke(string methodName, object[] args)
        {
            if (methodName.Equals("onUpdateCommunityProfile"))
            {
                DebugUtil.Log("Invoking IUpdateCommunityProfileCallback.onUpdateCommunityProfile");
                try
                {
                    // This callback carries one more argument than the other membership proxies:
                    // the community JSON sits at index 2, ahead of the context and exception. A
                    // shorter array throws and is logged below.
                    onUpdateCommunityProfile((int)args[0], (int)args[1], (string)args[2], (string)args[3], (string)args[4]);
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

        private void onUpdateCommunityProfile(int callbackType, int callbackId, String community, String callbackContext, String exception)
        {
            DebugUtil.Log("IUpdateCommunityProfileCallbackProxy.onUpdateCommunityProfile");
            try
            {
                /* input transformation */Community _community = JsonHelper.Deserialize<Community>(community);
                CallbackContext _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
                EvsarixException _exception = JsonHelper.Deserialize<EvsarixException>(exception);
                /* invocation */CallbackCenter.InvokeCallback<IUpdateCommunityProfileCallback>(callbackType, callbackId, delegate(IUpdateCommunityProfileCallback instance) {
                    instance.onUpdateCommunityProfile(_community, _callbackContext, _exception);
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
