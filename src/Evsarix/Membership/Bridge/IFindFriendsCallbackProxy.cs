/*
 * Delivers the Java onFindFriends result to an IFindFriendsCallback. Invoke matches the name and
 * casts six positional arguments. The handler deserializes the friend list as List<Member>, plus a
 * FindFriendsCommand, the context and the error, before CallbackCenter dispatches them by callback
 * type and id.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class IFindFriendsCallbackProxy : CallbackProxy<IFindFriendsCallback>
	{
		public IFindFriendsCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Static, and passed to the base constructor to name the Java counterpart.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.FindFriendsCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			if(methodName.Equals ("onFindFriends"))
			{
				DebugUtil.Log ("Invoking IFindFriendsCallback.onFindFriends");
				try {
					// Casting errors, such as too few items or a non-int id, are caught and
					// logged, so Invoke still returns normally.
					this.onFindFriends ((int)args [0], (int)args [1], (string)args [2], (string)args [3], (string)args [4], (string)args [5]);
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

		void onFindFriends (int callbackType, int callbackId, string friendMembers, string more, string callbackContext, string exception)
		{
			DebugUtil.Log ("IFindFriendsCallbackProxy.onFindFriends");
			try
			{
				var _friendMembers = Evsarix.Bridge.JsonHelper.Deserialize<List<Member>>(friendMembers);
				// Friends arrive as plain Member objects; the command parsed here is passed
				// through as the callback's second argument.
				var _more = Evsarix.Bridge.JsonHelper.Deserialize<FindFriendsCommand>(more);
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// Reached only when all four parses succeed.
				CallbackCenter.InvokeCallback<IFindFriendsCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onFindFriends(_friendMembers, _more, _callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
