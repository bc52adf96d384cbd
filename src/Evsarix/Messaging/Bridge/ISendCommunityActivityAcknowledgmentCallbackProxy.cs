/*
 * Reports the outcome of sending a community-activity acknowledgment from the bridge to C#. Invoke
 * accepts only onSendCommunityActivityAcknowledgment and casts two integers and four JSON strings.
 * The private handler deserializes them into two CommunityActivityAcknowledgment values, a
 * callback context and an exception. CallbackCenter.InvokeCallback then passes all four to the
 * ISendCommunityActivityAcknowledgmentCallback chosen by callback type and id. Casting, parsing or
 * dispatch errors are logged, and Invoke always returns null.
 */
namespace Evsarix.Messaging.Bridge {
	using System;
	using UnityEngine;
	using Evsarix.Bridge;
	using Evsarix.Messaging;
	
	/// <summary>
	/// This callback is issued when a community activity message acknowledgment is successfully sent.
	/// </summary>
	public class ISendCommunityActivityAcknowledgmentCallbackProxy : CallbackProxy<ISendCommunityActivityAcknowledgmentCallback> {
		
		private static String sNativeClassName = "evsarix.bridge.messaging.SendCommunityActivityAcknowledgmentCallbackProxy";
		
		public ISendCommunityActivityAcknowledgmentCallbackProxy() : base(sNativeClassName) {
		}
		
		
		public override AndroidJavaObject Invoke(String methodName, object[] args) {
			// Any other method name, including one differing only in case, is logged and ignored.
			if (methodName.Equals("onSendCommunityActivityAcknowledgment")) {
				DebugUtil.Log("Invoking ISendCommunityActivityAcknowledgmentCallback.onSendCommunityActivityAcknowledgment");
				try {
					// Six arguments are read, in order: type, id, acknowledgment, outbox
					// acknowledgment, context and exception JSON; a shorter array throws and is
					// logged.
					this.onSendCommunityActivityAcknowledgment((Int32)args[0], (Int32)args[1], (String)args[2], (String)args[3], (String)args[4], (String)args[5]);
				} catch (Exception e) {
					DebugUtil.Log("Invocation error", e);
				}
			} else {
				DebugUtil.Log("Invocation error, no such method:" + methodName);
			}
			
			return null;
		}
		
		private void onSendCommunityActivityAcknowledgment(Int32 callbackType, Int32 callbackId, String acknowledgment, String outboxAcknowledgment, String callbackContext, String exception) {
			DebugUtil.Log("ISendCommunityActivityAcknowledgmentCallbackProxy.onSendCommunityActivityAcknowledgment");
			try {
				CommunityActivityAcknowledgment _acknowledgment = JsonHelper.Deserialize<CommunityActivityAcknowledgment>(acknowledgment);
				// The outbox acknowledgment is parsed from its own string into the same type as
				// the first.
				CommunityActivityAcknowledgment _outboxAcknowledgment = JsonHelper.Deserialize<CommunityActivityAcknowledgment>(outboxAcknowledgment);
				CallbackContext _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
				EvsarixException _exception = JsonHelper.Deserialize<EvsarixException>(exception);
				 // The lambda passes the four values in the order they were parsed; none is
				 // dispatched if any parse above failed.
				 CallbackCenter.InvokeCallback<ISendCommunityActivityAcknowledgmentCallback>(callbackType, callbackId, (ISendCommunityActivityAcknowledgmentCallback instance) => {
					instance.onSendCommunityActivityAcknowledgment(_acknowledgment, _outboxAcknowledgment, _callbackContext, _exception);
				}, false);
			} catch (Exception e) {
				DebugUtil.LogException(e);
			}
		}
	}
}
