/*
 * Forwards a received friend request message from the bridge to C#. Invoke matches
 * onReceiveFriendRequestMessage and casts the callback type, the callback id and a JSON string.
 * The private handler deserializes that string into a FriendRequestMessage. CallbackCenter then
 * delivers it to the IReceiveFriendRequestMessageCallback selected by type and id. Failures are
 * logged and never propagate out of either method.
 */
namespace Evsarix.Messaging.Bridge {
	using System;
	using UnityEngine;
	using Evsarix.Bridge;
	using Evsarix.Messaging;
	
	/// <summary>
	/// This callback is issued when a friend request message is received.
	/// </summary>
	public class IReceiveFriendRequestMessageCallbackProxy : CallbackProxy<IReceiveFriendRequestMessageCallback> {
		
		private static String sNativeClassName = "evsarix.bridge.messaging.ReceiveFriendRequestMessageCallbackProxy";
		
		public IReceiveFriendRequestMessageCallbackProxy() : base(sNativeClassName) {
		}
		
		
		public override AndroidJavaObject Invoke(String methodName, object[] args) {
			// The match is case-sensitive; other names fall to the else branch and are only
			// logged.
			if (methodName.Equals("onReceiveFriendRequestMessage")) {
				DebugUtil.Log("Invoking IReceiveFriendRequestMessageCallback.onReceiveFriendRequestMessage");
				try {
					// Only indices 0 to 2 are read, and a missing or mistyped argument throws into
					// the catch.
					this.onReceiveFriendRequestMessage((Int32)args[0], (Int32)args[1], (String)args[2]);
				} catch (Exception e) {
					DebugUtil.Log("Invocation error", e);
				}
			} else {
				DebugUtil.Log("Invocation error, no such method:" + methodName);
			}
			
			return null;
		}
		
		private void onReceiveFriendRequestMessage(Int32 callbackType, Int32 callbackId, String message) {
			DebugUtil.Log("IReceiveFriendRequestMessageCallbackProxy.onReceiveFriendRequestMessage");
			try {
				// If parsing throws, the catch logs it and no callback instance is invoked.
				FriendRequestMessage _message = JsonHelper.Deserialize<FriendRequestMessage>(message);
				 CallbackCenter.InvokeCallback<IReceiveFriendRequestMessageCallback>(callbackType, callbackId, (IReceiveFriendRequestMessageCallback instance) => {
					instance.onReceiveFriendRequestMessage(_message);
				}, false);
			} catch (Exception e) {
				DebugUtil.LogException(e);
			}
		}
	}
}
