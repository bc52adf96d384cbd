/*
 * Forwards a received community activity message from the bridge to C#. Invoke matches
 * onReceiveCommunityActivityMessage and reads the callback type, the callback id and one JSON
 * string. The private handler deserializes that string into a CommunityActivityMessage.
 * CallbackCenter.InvokeCallback then hands the message to the
 * IReceiveCommunityActivityMessageCallback selected by type and id. Errors in casting, parsing or
 * dispatch are logged rather than thrown.
 */
namespace Evsarix.Messaging.Bridge {
	using System;
	using UnityEngine;
	using Evsarix.Bridge;
	using Evsarix.Messaging;
	
	/// <summary>
	/// This callback is issued when a community activity message is received.
	/// </summary>
	public class IReceiveCommunityActivityMessageCallbackProxy : CallbackProxy<IReceiveCommunityActivityMessageCallback> {
		
		private static String sNativeClassName = "evsarix.bridge.messaging.ReceiveCommunityActivityMessageCallbackProxy";
		
		public IReceiveCommunityActivityMessageCallbackProxy() : base(sNativeClassName) {
		}
		
		
		public override AndroidJavaObject Invoke(String methodName, object[] args) {
			// An exact, case-sensitive match is required; other names are only logged.
			if (methodName.Equals("onReceiveCommunityActivityMessage")) {
				DebugUtil.Log("Invoking IReceiveCommunityActivityMessageCallback.onReceiveCommunityActivityMessage");
				try {
					// A missing element or one of the wrong type throws here and is logged below.
					this.onReceiveCommunityActivityMessage((Int32)args[0], (Int32)args[1], (String)args[2]);
				} catch (Exception e) {
					DebugUtil.Log("Invocation error", e);
				}
			} else {
				DebugUtil.Log("Invocation error, no such method:" + methodName);
			}
			
			return null;
		}
		
		private void onReceiveCommunityActivityMessage(Int32 callbackType, Int32 callbackId, String message) {
			DebugUtil.Log("IReceiveCommunityActivityMessageCallbackProxy.onReceiveCommunityActivityMessage");
			try {
				// A parse failure jumps to the catch, so the callback is never called with a
				// partial value.
				CommunityActivityMessage _message = JsonHelper.Deserialize<CommunityActivityMessage>(message);
				 CallbackCenter.InvokeCallback<IReceiveCommunityActivityMessageCallback>(callbackType, callbackId, (IReceiveCommunityActivityMessageCallback instance) => {
					instance.onReceiveCommunityActivityMessage(_message);
				}, false);
			} catch (Exception e) {
				DebugUtil.LogException(e);
			}
		}
	}
}
