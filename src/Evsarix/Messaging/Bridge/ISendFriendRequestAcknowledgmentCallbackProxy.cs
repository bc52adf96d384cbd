/*
 * Passes a friend-request acknowledgment result from the native Android side to a managed
 * callback. The native side calls Invoke with a method name and six arguments. Invoke sends the
 * one known name to a private handler. That handler turns four JSON strings into objects and gives
 * them, with the callback type and id, to CallbackCenter, which delivers them to an
 * ISendFriendRequestAcknowledgmentCallback.
 */
using UnityEngine;
using System;
using Evsarix.Bridge;
using Evsarix.Messaging;
namespace Evsarix.Messaging.Bridge
{
    public class ISendFriendRequestAcknowledgmentCallbackProxy : CallbackProxy<ISendFriendRequestAcknowledgmentCallback>
    {
        public ISendFriendRequestAcknowledgmentCallbackProxy()
            : base(sNativeClassName)
        {
        }
        /// <summary>
        /// The base constructor receives this name; because it is a static field, it is set before
        /// any instance is constructed, even though it is declared after the constructor.
        /// </summary>
        private static string sNativeClassName = "evsarix.bridge.messaging.SendFriendRequestAcknowledgmentCallbackProxy";
        /// <summary>
        /// Always returns null, whether or not the name matched; an exception thrown while calling
        /// the handler, such as a failed argument cast, is logged here and not rethrown.
        /// </summary>
        public override UnityEngine.AndroidJavaObject Invoke(string methodName, object[] args)
        {
            if (methodName.Equals("onSendFriendRequestAcknowledgment"))
            {
                DebugUtil.Log("Invoking ISendFriendRequestAcknowledgmentCallback.onSendFriendRequestAcknowledgment");
                try {
                    // Argument order is fixed: callback type, callback id, then acknowledgment,
                    // outbox acknowledgment, context and exception as strings; each (int) cast
                    // unboxes and throws InvalidCastException unless that element is a boxed int.
                    this.onSendFriendRequestAcknowledgment((int)args[0], (int)args[1], (string)args[2], (string)args[3], (string)args[4], (string)args[5]);
                } catch (Exception e) {
                    DebugUtil.Log("Invocation error", e);
                }
            } else {
                DebugUtil.Log("Invocation error, no such method:" + methodName);
            }
            return null;
        }
        private void onSendFriendRequestAcknowledgment(int callbackType, int callbackId, String acknowledgment, String outboxAcknowledgment, System.String callbackContext, System.String exception)
        {
            DebugUtil.Log("ISendFriendRequestAcknowledgmentCallbackProxy.onSendFriendRequestAcknowledgment");
            try
            {
                // All four strings are deserialized before dispatch, so a failure in any one of
                // them skips the callback and is only logged below.
                Evsarix.Messaging.FriendRequestAcknowledgment _acknowledgment = JsonHelper.Deserialize<Evsarix.Messaging.FriendRequestAcknowledgment>(acknowledgment);
                Evsarix.Messaging.FriendRequestAcknowledgment _outboxAcknowledgment = JsonHelper.Deserialize<Evsarix.Messaging.FriendRequestAcknowledgment>(outboxAcknowledgment);
                CallbackContext _callbackContext;
                _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
                EvsarixException _exception;
                _exception = JsonHelper.Deserialize<EvsarixException>(exception);
                // The delegate captures the four deserialized objects; CallbackCenter receives it
                // with callbackType and callbackId and decides which callback instance it runs on.
                CallbackCenter.InvokeCallback<ISendFriendRequestAcknowledgmentCallback>(callbackType, callbackId, delegate(ISendFriendRequestAcknowledgmentCallback instance) {
                    instance.onSendFriendRequestAcknowledgment(_acknowledgment, _outboxAcknowledgment, _callbackContext, _exception);
                });
            }
            catch (Exception e)
            {
                DebugUtil.LogException(e);
            }
        }
    }
}
