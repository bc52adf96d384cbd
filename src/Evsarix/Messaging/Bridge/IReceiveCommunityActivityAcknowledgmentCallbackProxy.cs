/*
 * Delivers a received community-activity acknowledgment from the bridge to C#. Invoke accepts only
 * onReceiveCommunityActivityAcknowledgment and casts the callback type, the callback id and one
 * JSON string. The private handler deserializes that string into a
 * CommunityActivityAcknowledgment, and CallbackCenter passes it to the
 * IReceiveCommunityActivityAcknowledgmentCallback chosen by type and id. No callback context or
 * exception comes with this callback.
 */
namespace Evsarix.Messaging.Bridge {
	using System;
	using UnityEngine;
	using Evsarix.Bridge;
	using Evsarix.Messaging;
	
	/// <summary>
	/// This callback is issued when a community activity message acknowledgment is received.
	/// </summary>
	public class IReceiveCommunityActivityAcknowledgmentCallbackProxy : CallbackProxy<IReceiveCommunityActivityAcknowledgmentCallback> {
		
		private static String sNativeClassName = "evsarix.bridge.messaging.ReceiveCommunityActivityAcknowledgmentCallbackProxy";
		
		public IReceiveCommunityActivityAcknowledgmentCallbackProxy() : base(sNativeClassName) {
		}
		
		
		public override AndroidJavaObject Invoke(String methodName, object[] args) {
			if (methodName.Equals("onReceiveCommunityActivityAcknowledgment")) {
				DebugUtil.Log("Invoking IReceiveCommunityActivityAcknowledgmentCallback.onReceiveCommunityActivityAcknowledgment");
				try {
					// Only the first three elements are read; extra elements are ignored, and
					// missing ones throw and are logged.
					this.onReceiveCommunityActivityAcknowledgment((Int32)args[0], (Int32)args[1], (String)args[2]);
				} catch (Exception e) {
					DebugUtil.Log("Invocation error", e);
				}
			} else {
				DebugUtil.Log("Invocation error, no such method:" + methodName);
			}
			
			// Null is returned whether or not dispatch happened.
			return null;
		}
		
		private void onReceiveCommunityActivityAcknowledgment(Int32 callbackType, Int32 callbackId, String acknowledgment) {
			DebugUtil.Log("IReceiveCommunityActivityAcknowledgmentCallbackProxy.onReceiveCommunityActivityAcknowledgment");
			try {
				CommunityActivityAcknowledgment _acknowledgment = JsonHelper.Deserialize<CommunityActivityAcknowledgment>(acknowledgment);
				 // This runs only after the acknowledgment parsed; a parse failure is logged by
				 // the catch and skips dispatch.
				 CallbackCenter.InvokeCallback<IReceiveCommunityActivityAcknowledgmentCallback>(callbackType, callbackId, (IReceiveCommunityActivityAcknowledgmentCallback instance) => {
					instance.onReceiveCommunityActivityAcknowledgment(_acknowledgment);
				}, false);
			} catch (Exception e) {
				DebugUtil.LogException(e);
			}
		}
	}
}
