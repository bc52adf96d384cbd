/*
 * Relays the Java onFindOrCreateMember call to an IFindOrCreateMemberCallback. Invoke unpacks two
 * ints, a string, a bool and two more strings. The handler parses the member, context and error
 * JSON, then CallbackCenter delivers them together with the flag by callback type and id.
 */
using System;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class IFindOrCreateMemberCallbackProxy : CallbackProxy<IFindOrCreateMemberCallback>
	{
		public IFindOrCreateMemberCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Static, so the base constructor can receive it.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.FindOrCreateMemberCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			if(methodName.Equals ("onFindOrCreateMember"))
			{
				DebugUtil.Log ("Invoking IFindOrCreateMemberCallback.onFindOrCreateMember");
				try {
					// Index 3 is cast to bool, not string; a value of any other type throws and is
					// only logged.
					this.onFindOrCreateMember ((int)args [0], (int)args [1], (string)args [2], (bool)args [3], (string)args [4], (string)args [5]);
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

		void onFindOrCreateMember (int callbackType, int callbackId, string member, bool isCreated, string callbackContext, string exception)
		{
			DebugUtil.Log ("IFindOrCreateMemberCallbackProxy.onFindOrCreateMember");
			try
			{
				var _member = Evsarix.Bridge.JsonHelper.Deserialize<Member>(member);
				// The flag arrives as a plain bool and needs no parsing. It is copied to a local
				// like the parsed values and captured by the lambda.
				bool _isCreated = isCreated;
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// Not reached when any of the three parses throws.
				CallbackCenter.InvokeCallback<IFindOrCreateMemberCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onFindOrCreateMember(_member, _isCreated, _callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
