/*
 * Delivers the Java onRemoveCommunityMembers outcome to an IRemoveCommunityMembersCallback. Invoke
 * matches the name and casts four positional arguments. The handler deserializes the context and
 * error JSON, and CallbackCenter dispatches them by callback type and id.
 */
using System;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class IRemoveCommunityMembersCallbackProxy : CallbackProxy<IRemoveCommunityMembersCallback>
	{
		public IRemoveCommunityMembersCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Static, so it can be referenced in the base constructor call.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.RemoveCommunityMembersCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			// Unknown method names are logged and ignored, and Invoke still returns null.
			if(methodName.Equals ("onRemoveCommunityMembers"))
			{
				DebugUtil.Log ("Invoking IRemoveCommunityMembersCallback.onRemoveCommunityMembers");
				try {
					// Two ints and two strings; no member list comes back through this call.
					this.onRemoveCommunityMembers ((int)args [0], (int)args [1], (string)args [2], (string)args [3]);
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

		void onRemoveCommunityMembers (int callbackType, int callbackId, string callbackContext, string exception)
		{
			DebugUtil.Log ("IRemoveCommunityMembersCallbackProxy.onRemoveCommunityMembers");
			try
			{
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// Reached only after both parses succeed; a parse or dispatch exception is logged
				// below instead.
				CallbackCenter.InvokeCallback<IRemoveCommunityMembersCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onRemoveCommunityMembers(_callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
