/*
 * Passes the Java onRemoveCommunity outcome to an IRemoveCommunityCallback. Invoke checks the name
 * and unpacks four arguments. The handler parses the context and error strings, then
 * CallbackCenter selects the receiver by callback type and id and calls it.
 */
using System;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class IRemoveCommunityCallbackProxy : CallbackProxy<IRemoveCommunityCallback>
	{
		public IRemoveCommunityCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Static, so the base constructor can take it as an argument.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.RemoveCommunityCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			if(methodName.Equals ("onRemoveCommunity"))
			{
				DebugUtil.Log ("Invoking IRemoveCommunityCallback.onRemoveCommunity");
				try {
					// Expects two ints, then two strings; any mismatch throws and is only logged.
					this.onRemoveCommunity ((int)args [0], (int)args [1], (string)args [2], (string)args [3]);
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

		void onRemoveCommunity (int callbackType, int callbackId, string callbackContext, string exception)
		{
			DebugUtil.Log ("IRemoveCommunityCallbackProxy.onRemoveCommunity");
			try
			{
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// The receiver gets just the context and error; with no result object, the error
				// is the only outcome passed on.
				CallbackCenter.InvokeCallback<IRemoveCommunityCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onRemoveCommunity(_callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
