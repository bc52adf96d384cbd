/*
 * Hands the Java onLinkIdentity outcome to an ILinkIdentityCallback. Invoke matches the name and
 * casts two ints and two strings. The handler deserializes the context and error before
 * CallbackCenter invokes the callback chosen by type and id.
 */
using System;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class ILinkIdentityCallbackProxy : CallbackProxy<ILinkIdentityCallback>
	{
		public ILinkIdentityCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Static, so it is usable in the constructor's base call.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.LinkIdentityCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			if(methodName.Equals ("onLinkIdentity"))
			{
				DebugUtil.Log ("Invoking ILinkIdentityCallback.onLinkIdentity");
				try {
					// A missing item or wrong type throws; the catch logs it and no callback is
					// delivered.
					this.onLinkIdentity ((int)args [0], (int)args [1], (string)args [2], (string)args [3]);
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

		void onLinkIdentity (int callbackType, int callbackId, string callbackContext, string exception)
		{
			DebugUtil.Log ("ILinkIdentityCallbackProxy.onLinkIdentity");
			try
			{
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// Dispatch happens only after both parses succeed; failures are logged by the
				// catch below.
				CallbackCenter.InvokeCallback<ILinkIdentityCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onLinkIdentity(_callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
