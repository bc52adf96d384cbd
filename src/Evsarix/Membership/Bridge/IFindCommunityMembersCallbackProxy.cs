/*
 * Carries the Java onFindCommunityMembers result into C#. After Invoke checks the name and casts
 * its six arguments, the handler parses the member list, a FindCommunityMembersCommand, the
 * context and the error. CallbackCenter then passes them to the IFindCommunityMembersCallback
 * chosen by callback type and id.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class IFindCommunityMembersCallbackProxy : CallbackProxy<IFindCommunityMembersCallback>
	{
		public IFindCommunityMembersCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Static, so the base constructor call can use it before any instance state exists.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.FindCommunityMembersCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			if(methodName.Equals ("onFindCommunityMembers"))
			{
				DebugUtil.Log ("Invoking IFindCommunityMembersCallback.onFindCommunityMembers");
				try {
					// The order is fixed: type, id, members, more, context, exception. Swapping
					// two strings would still cast, but each would reach the wrong Deserialize
					// call in the handler.
					this.onFindCommunityMembers ((int)args [0], (int)args [1], (string)args [2], (string)args [3], (string)args [4], (string)args [5]);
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

		void onFindCommunityMembers (int callbackType, int callbackId, string members, string more, string callbackContext, string exception)
		{
			DebugUtil.Log ("IFindCommunityMembersCallbackProxy.onFindCommunityMembers");
			try
			{
				var _members = Evsarix.Bridge.JsonHelper.Deserialize<List<Member>>(members);
				var _more = Evsarix.Bridge.JsonHelper.Deserialize<FindCommunityMembersCommand>(more);
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// Each parsed value is captured by the lambda, and the trailing false is passed
				// straight through to CallbackCenter.
				CallbackCenter.InvokeCallback<IFindCommunityMembersCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onFindCommunityMembers(_members, _more, _callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
