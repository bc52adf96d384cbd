/*
 * Forwards the Java-side onChangeCurrentMember call to the registered
 * IChangeCurrentMemberCallback. Invoke matches the method name and casts the argument array. The
 * private handler then parses the member, context and error JSON and dispatches through
 * CallbackCenter using the callback type and id.
 */
using System;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class IChangeCurrentMemberCallbackProxy : CallbackProxy<IChangeCurrentMemberCallback>
	{
		public IChangeCurrentMemberCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Passed to the base constructor; because it is static, it is set before any instance
		/// exists.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.ChangeCurrentMemberCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			if(methodName.Equals ("onChangeCurrentMember"))
			{
				DebugUtil.Log ("Invoking IChangeCurrentMemberCallback.onChangeCurrentMember");
				try {
					// Expects five items in order: int, int, then three strings. An absent or
					// mismatched item raises an exception that is logged instead of propagated.
					this.onChangeCurrentMember ((int)args [0], (int)args [1], (string)args [2], (string)args [3], (string)args [4]);
				} catch(Exception e) {
					DebugUtil.Log ("Invocation error", e);
				}
			}
			else
			{
				DebugUtil.Log ("Invocation error, no such method:" + methodName);
			}
			return null;
		}

		void onChangeCurrentMember (int callbackType, int callbackId, string member, string callbackContext, string exception)
		{
			DebugUtil.Log ("IChangeCurrentMemberCallbackProxy.onChangeCurrentMember");
			try
			{
				var _member = Evsarix.Bridge.JsonHelper.Deserialize<Member>(member);
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// The lambda captures the parsed objects, so the dispatch sees the values built
				// above; if any JSON parse fails earlier, this call never happens.
				CallbackCenter.InvokeCallback<IChangeCurrentMemberCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onChangeCurrentMember(_member, _callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
