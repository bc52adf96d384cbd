/*
 * Passes a received friend request acknowledgment from the bridge into C#. Invoke accepts only
 * onReceiveFriendRequestAcknowledgment and casts two integers and one JSON string from the
 * argument array. The private handler deserializes that string into a FriendRequestAcknowledgment.
 * CallbackCenter.InvokeCallback then runs a lambda on the
 * IReceiveFriendRequestAcknowledgmentCallback matching the callback type and id. Exceptions at
 * each step are logged and go no further.
 */
namespace Evsarix.Messaging.Bridge {
	using System;
	using UnityEngine;
	using Evsarix.Bridge;
	using Evsarix.Messaging;
	
	/// <summary>
	/// This callback is issued when a friend request acknowledgment is received.
	/// </summary>
	public class IReceiveFriendRequestAcknowledgmentCallbackProxy : CallbackProxy<IReceiveFriendRequestAcknowledgmentCallback> {
		
		private static String sNativeClassName = "evsarix.bridge.messaging.ReceiveFriendRequestAcknowledgmentCallbackProxy";
		
		public IReceiveFriendRequestAcknowledgmentCallbackProxy() : base(sNativeClassName) {
		}
		
		
		public override AndroidJavaObject Invoke(String methodName, object[] args) {
			// Any name other than this exact one is logged and ignored.
			if (methodName.Equals("onReceiveFriendRequestAcknowledgment")) {
				DebugUtil.Log("Invoking IReceiveFriendRequestAcknowledgmentCallback.onReceiveFriendRequestAcknowledgment");
				try {
					// Argument order is type, id, acknowledgment JSON; a bad cast is caught and
					// logged.
					this.onReceiveFriendRequestAcknowledgment((Int32)args[0], (Int32)args[1], (String)args[2]);
				} catch (Exception e) {
					DebugUtil.Log("Invocation error", e);
				}
			} else {
				DebugUtil.Log("Invocation error, no such method:" + methodName);
			}
			
			// Nothing is returned to the caller in any case.
			return null;
		}
		
		private void onReceiveFriendRequestAcknowledgment(Int32 callbackType, Int32 callbackId, String acknowledgment) {
			DebugUtil.Log("IReceiveFriendRequestAcknowledgmentCallbackProxy.onReceiveFriendRequestAcknowledgment");
			try {
				FriendRequestAcknowledgment _acknowledgment = JsonHelper.Deserialize<FriendRequestAcknowledgment>(acknowledgment);
				 // This is reached only if the acknowledgment parsed successfully.
				 CallbackCenter.InvokeCallback<IReceiveFriendRequestAcknowledgmentCallback>(callbackType, callbackId, (IReceiveFriendRequestAcknowledgmentCallback instance) => {
					instance.onReceiveFriendRequestAcknowledgment(_acknowledgment);
				}, false);
			} catch (Exception e) {
				DebugUtil.LogException(e);
			}
		}
	}
}
