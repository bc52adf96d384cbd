/*
 * Reports the outcome of sending a community activity message from the bridge to C#. Invoke
 * matches onSendCommunityActivityMessage and casts the callback type, the callback id and four
 * JSON strings. The private handler deserializes them into two CommunityActivityMessage values, a
 * callback context and an exception. CallbackCenter.InvokeCallback then delivers them to the
 * ISendCommunityActivityMessageCallback chosen by type and id. All errors are logged rather than
 * thrown.
 */
namespace Evsarix.Messaging.Bridge {
	using System;
	using UnityEngine;
	using Evsarix.Bridge;
	using Evsarix.Messaging;
	
	/// <summary>
	/// This callback is issued when a community activity message is successfully sent.
	/// </summary>
	public class ISendCommunityActivityMessageCallbackProxy : CallbackProxy<ISendCommunityActivityMessageCallback> {
		
		private static String sNativeClassName = "evsarix.bridge.messaging.SendCommunityActivityMessageCallbackProxy";
		
		public ISendCommunityActivityMessageCallbackProxy() : base(sNativeClassName) {
		}
		
		
		public override AndroidJavaObject Invoke(String methodName, object[] args) {
			// Only this exact name is handled; others are logged as invocation errors.
			if (methodName.Equals("onSendCommunityActivityMessage")) {
				DebugUtil.Log("Invoking ISendCommunityActivityMessageCallback.onSendCommunityActivityMessage");
				try {
					// The six arguments are read by fixed position, so a missing or mistyped
					// element throws and is caught below.
					this.onSendCommunityActivityMessage((Int32)args[0], (Int32)args[1], (String)args[2], (String)args[3], (String)args[4], (String)args[5]);
				} catch (Exception e) {
					DebugUtil.Log("Invocation error", e);
				}
			} else {
				DebugUtil.Log("Invocation error, no such method:" + methodName);
			}
			
			// Null is returned in every case.
			return null;
		}
		
		private void onSendCommunityActivityMessage(Int32 callbackType, Int32 callbackId, String message, String outboxMessage, String callbackContext, String exception) {
			DebugUtil.Log("ISendCommunityActivityMessageCallbackProxy.onSendCommunityActivityMessage");
			try {
				CommunityActivityMessage _message = JsonHelper.Deserialize<CommunityActivityMessage>(message);
				// The outbox message is parsed separately into the same CommunityActivityMessage
				// type as the first message.
				CommunityActivityMessage _outboxMessage = JsonHelper.Deserialize<CommunityActivityMessage>(outboxMessage);
				CallbackContext _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
				EvsarixException _exception = JsonHelper.Deserialize<EvsarixException>(exception);
				 // Dispatch happens only after all four parses succeed, and the lambda forwards
				 // them in parse order.
				 CallbackCenter.InvokeCallback<ISendCommunityActivityMessageCallback>(callbackType, callbackId, (ISendCommunityActivityMessageCallback instance) => {
					instance.onSendCommunityActivityMessage(_message, _outboxMessage, _callbackContext, _exception);
				}, false);
			} catch (Exception e) {
				DebugUtil.LogException(e);
			}
		}
	}
}
