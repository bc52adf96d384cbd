/*
 * Carries the friend-request-message search result from the bridge into C#. Invoke matches the
 * name onFindFriendRequestMessage and unpacks the callback type, the callback id and three JSON
 * strings. The private handler deserializes those strings into a FriendRequestMessage list, a
 * callback context and an exception. CallbackCenter.InvokeCallback then runs a lambda on the
 * IFindFriendRequestMessagesCallback selected by type and id. Errors are logged, and Invoke
 * returns null in every case.
 */
namespace Evsarix.Messaging.Bridge {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Evsarix.Bridge;
	using Evsarix.Messaging;
	
	/// <summary>
	/// This callback is issued as responses to finding friend request messages.
	/// </summary>
	public class IFindFriendRequestMessagesCallbackProxy : CallbackProxy<IFindFriendRequestMessagesCallback> {
		
		private static String sNativeClassName = "evsarix.bridge.messaging.FindFriendRequestMessagesCallbackProxy";
		
		public IFindFriendRequestMessagesCallbackProxy() : base(sNativeClassName) {
		}
		
		
		public override AndroidJavaObject Invoke(String methodName, object[] args) {
			// Any other method name is logged as an invocation error and otherwise ignored.
			if (methodName.Equals("onFindFriendRequestMessage")) {
				DebugUtil.Log("Invoking IFindFriendRequestMessagesCallback.onFindFriendRequestMessage");
				try {
					// Arguments must arrive in the order type, id, messages, context, exception; a
					// cast or index failure is caught and logged.
					this.onFindFriendRequestMessage((Int32)args[0], (Int32)args[1], (String)args[2], (String)args[3], (String)args[4]);
				} catch (Exception e) {
					DebugUtil.Log("Invocation error", e);
				}
			} else {
				DebugUtil.Log("Invocation error, no such method:" + methodName);
			}
			
			return null;
		}
		
		private void onFindFriendRequestMessage(Int32 callbackType, Int32 callbackId, String messages, String callbackContext, String exception) {
			DebugUtil.Log("IFindFriendRequestMessagesCallbackProxy.onFindFriendRequestMessage");
			try {
				// If this or either following parse throws, the outer catch logs the exception and
				// the callback is skipped.
				List<FriendRequestMessage> _messages = JsonHelper.Deserialize<List<FriendRequestMessage>>(messages);
				CallbackContext _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
				EvsarixException _exception = JsonHelper.Deserialize<EvsarixException>(exception);
				 CallbackCenter.InvokeCallback<IFindFriendRequestMessagesCallback>(callbackType, callbackId, (IFindFriendRequestMessagesCallback instance) => {
					instance.onFindFriendRequestMessage(_messages, _callbackContext, _exception);
				}, false);
			} catch (Exception e) {
				DebugUtil.LogException(e);
			}
		}
	}
}
