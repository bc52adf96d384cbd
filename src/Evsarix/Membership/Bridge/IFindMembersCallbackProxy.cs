/*
 * Passes the Java onFindMembers result to an IFindMembersCallback. Invoke matches the name and
 * casts six positional arguments. The handler deserializes a member list, a FindMembersCommand,
 * the context and the error, and CallbackCenter invokes the callback found by type and id.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class IFindMembersCallbackProxy : CallbackProxy<IFindMembersCallback>
	{
		public IFindMembersCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Static, so it is usable in the base constructor call.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.FindMembersCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			if(methodName.Equals ("onFindMembers"))
			{
				DebugUtil.Log ("Invoking IFindMembersCallback.onFindMembers");
				try {
					// Errors from indexing or casting are swallowed after logging; the method
					// returns null either way.
					this.onFindMembers ((int)args [0], (int)args [1], (string)args [2], (string)args [3], (string)args [4], (string)args [5]);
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

		void onFindMembers (int callbackType, int callbackId, string members, string more, string callbackContext, string exception)
		{
			DebugUtil.Log ("IFindMembersCallbackProxy.onFindMembers");
			try
			{
				var _members = Evsarix.Bridge.JsonHelper.Deserialize<List<Member>>(members);
				// The second string holds the FindMembersCommand, which is passed to the callback
				// alongside the results.
				var _more = Evsarix.Bridge.JsonHelper.Deserialize<FindMembersCommand>(more);
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// Only reached after all parses succeed.
				CallbackCenter.InvokeCallback<IFindMembersCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onFindMembers(_members, _more, _callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
