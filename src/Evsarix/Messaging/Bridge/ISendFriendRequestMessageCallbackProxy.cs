/*
 * Passes a friend-request message result from the native Android side to a managed
 * ISendFriendRequestMessageCallback. Invoke accepts only the name onSendFriendRequestMessage and
 * passes its six arguments to a private handler. The handler deserializes the message, outbox
 * message, context and exception from JSON and dispatches them through CallbackCenter, keyed by
 * callback type and id.
 */
using UnityEngine;
using System;
using Evsarix.Bridge;
using Evsarix.Messaging;
namespace Evsarix.Messaging.Bridge
{
    public class ISendFriendRequestMessageCallbackProxy : CallbackProxy<ISendFriendRequestMessageCallback>
    {
        public ISendFriendRequestMessageCallbackProxy()
            : base(sNativeClassName)
        {
        }
        /// <summary>
        /// This static field is initialized before any constructor runs, so the base constructor
        /// always receives the name.
        /// </summary>
        private static string sNativeClassName = "evsarix.bridge.messaging.SendFriendRequestMessageCallbackProxy";
        /// <summary>
        /// Returns null in every case; handler exceptions, including bad casts, are logged and
        /// swallowed here.
        /// </summary>
        public override UnityEngine.AndroidJavaObject Invoke(string methodName, object[] args)
        {
            if (methodName.Equals("onSendFriendRequestMessage"))
            {
                DebugUtil.Log("Invoking ISendFriendRequestMessageCallback.onSendFriendRequestMessage");
                try {
                    // Arguments must arrive as two boxed ints followed by four strings, in this
                    // order, or the casts throw and the call is only logged.
                    this.onSendFriendRequestMessage((int)args[0], (int)args[1], (string)args[2], (string)args[3], (string)args[4], (string)args[5]);
                } catch (Exception e) {
                    DebugUtil.Log("Invocation error", e);
                }
            } else {
                DebugUtil.Log("Invocation error, no such method:" + methodName);
            }
            return null;
        }
        private void onSendFriendRequestMessage(int callbackType, int callbackId, String message, String outboxMessage, System.String callbackContext, System.String exception)
        {
            DebugUtil.Log("ISendFriendRequestMessageCallbackProxy.onSendFriendRequestMessage");
            try
            {
                // Every argument is deserialized before CallbackCenter is reached, so one failed
                // conversion means no callback runs.
                Evsarix.Messaging.FriendRequestMessage _message = JsonHelper.Deserialize<Evsarix.Messaging.FriendRequestMessage>(message);
                Evsarix.Messaging.FriendRequestMessage _outboxMessage = JsonHelper.Deserialize<Evsarix.Messaging.FriendRequestMessage>(outboxMessage);
                CallbackContext _callbackContext;
                _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
                EvsarixException _exception;
                _exception = JsonHelper.Deserialize<EvsarixException>(exception);
                // CallbackCenter gets the type and id together with a delegate that forwards the
                // captured objects to whichever instance it selects.
                CallbackCenter.InvokeCallback<ISendFriendRequestMessageCallback>(callbackType, callbackId, delegate(ISendFriendRequestMessageCallback instance) {
                    instance.onSendFriendRequestMessage(_message, _outboxMessage, _callbackContext, _exception);
                });
            }
            catch (Exception e)
            {
                DebugUtil.LogException(e);
            }
        }
    }
}
