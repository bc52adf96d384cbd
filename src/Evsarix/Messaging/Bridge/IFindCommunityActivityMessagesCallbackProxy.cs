/*
 * Routes the find-community-activity-messages callback from the bridge to a C#
 * IFindCommunityActivityMessagesCallback. Invoke checks the method name and casts two integers and
 * three JSON strings from the argument array. A private method then turns those strings into a
 * message list, a callback context and an exception, and CallbackCenter dispatches them by
 * callback type and id. Failures at either step are logged and never rethrown.
 */
namespace Evsarix.Messaging.Bridge {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Evsarix.Bridge;
	using Evsarix.Messaging;
	
	/// <summary>
	/// This callback is issued as responses to finding community activity messages.
	/// </summary>
	public class IFindCommunityActivityMessagesCallbackProxy : CallbackProxy<IFindCommunityActivityMessagesCallback> {
		
		private static String sNativeClassName = "evsarix.bridge.messaging.FindCommunityActivityMessagesCallbackProxy";
		
		public IFindCommunityActivityMessagesCallbackProxy() : base(sNativeClassName) {
		}
		
		
		public override AndroidJavaObject Invoke(String methodName, object[] args) {
			// String.Equals is exact and case-sensitive, so any other name, even one differing
			// only in case, goes to the else branch and is only logged.
			if (methodName.Equals("onFindCommunityActivityMessages")) {
				DebugUtil.Log("Invoking IFindCommunityActivityMessagesCallback.onFindCommunityActivityMessages");
				try {
					// A short array or an argument of the wrong type throws here, and the catch
					// below logs it instead of letting it leave Invoke.
					this.onFindCommunityActivityMessages((Int32)args[0], (Int32)args[1], (String)args[2], (String)args[3], (String)args[4]);
				} catch (Exception e) {
					DebugUtil.Log("Invocation error", e);
				}
			} else {
				DebugUtil.Log("Invocation error, no such method:" + methodName);
			}
			
			return null;
		}
		
		private void onFindCommunityActivityMessages(Int32 callbackType, Int32 callbackId, String messages, String callbackContext, String exception) {
			DebugUtil.Log("IFindCommunityActivityMessagesCallbackProxy.onFindCommunityActivityMessages");
			try {
				// All three values are deserialized before dispatch, so if any one fails the catch
				// logs it and no callback instance is called.
				List<CommunityActivityMessage> _messages = JsonHelper.Deserialize<List<CommunityActivityMessage>>(messages);
				CallbackContext _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
				EvsarixException _exception = JsonHelper.Deserialize<EvsarixException>(exception);
				 CallbackCenter.InvokeCallback<IFindCommunityActivityMessagesCallback>(callbackType, callbackId, (IFindCommunityActivityMessagesCallback instance) => {
					instance.onFindCommunityActivityMessages(_messages, _callbackContext, _exception);
				}, false);
			} catch (Exception e) {
				DebugUtil.LogException(e);
			}
		}
	}
}
