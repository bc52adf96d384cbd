/*
 * Reports the Java onLeaveCommunity outcome to an ILeaveCommunityCallback. Invoke checks the name
 * and casts four arguments. The handler parses only the context and error JSON before
 * CallbackCenter delivers them by callback type and id.
 */
using System;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class ILeaveCommunityCallbackProxy : CallbackProxy<ILeaveCommunityCallback>
	{
		public ILeaveCommunityCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Static, so it can be passed to the base constructor.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.LeaveCommunityCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			if(methodName.Equals ("onLeaveCommunity"))
			{
				DebugUtil.Log ("Invoking ILeaveCommunityCallback.onLeaveCommunity");
				try {
					// Takes only four items, two ints and two strings, since there is no result
					// payload.
					this.onLeaveCommunity ((int)args [0], (int)args [1], (string)args [2], (string)args [3]);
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

		void onLeaveCommunity (int callbackType, int callbackId, string callbackContext, string exception)
		{
			DebugUtil.Log ("ILeaveCommunityCallbackProxy.onLeaveCommunity");
			try
			{
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// With no payload, the error object is the only outcome data passed to the
				// receiver.
				CallbackCenter.InvokeCallback<ILeaveCommunityCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onLeaveCommunity(_callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
