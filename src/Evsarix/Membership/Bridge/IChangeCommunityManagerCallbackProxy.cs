/*
 * Forwards a named call from the Java side to the registered IChangeCommunityManagerCallback.
 * Invoke matches the name and unpacks the positional arguments. The private handler then turns the
 * community, context and error JSON strings into typed objects, and CallbackCenter delivers them
 * using the callback type and id.
 */
using System;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class IChangeCommunityManagerCallbackProxy : CallbackProxy<IChangeCommunityManagerCallback>
	{
		public IChangeCommunityManagerCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Static, so the constructor initializer can pass it to the base; an instance field could
		/// not be referenced there.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.ChangeCommunityManagerCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			if(methodName.Equals ("onChangeCommunityManager"))
			{
				DebugUtil.Log ("Invoking IChangeCommunityManagerCallback.onChangeCommunityManager");
				try {
					// The arguments are positional: two ints for callback type and id, then three
					// JSON strings. A missing or wrongly typed item throws here and is only
					// logged, so no callback runs.
					this.onChangeCommunityManager ((int)args [0], (int)args [1], (string)args [2], (string)args [3], (string)args [4]);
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

		void onChangeCommunityManager (int callbackType, int callbackId, string community, string callbackContext, string exception)
		{
			DebugUtil.Log ("IChangeCommunityManagerCallbackProxy.onChangeCommunityManager");
			try
			{
				var _community = Evsarix.Bridge.JsonHelper.Deserialize<Community>(community);
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// All three strings are parsed before dispatch, so a parse failure skips the
				// callback entirely and lands in the catch below.
				CallbackCenter.InvokeCallback<IChangeCommunityManagerCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onChangeCommunityManager(_community, _callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
