/*
 * Forwards the Java onFindMemberCommunities result to an IFindMemberCommunitiesCallback. Invoke
 * checks the name and casts six arguments. The handler parses the community list, a
 * FindMemberCommunitiesCommand, the context and the error, then CallbackCenter picks the receiver
 * by callback type and id and calls it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class IFindMemberCommunitiesCallbackProxy : CallbackProxy<IFindMemberCommunitiesCallback>
	{
		public IFindMemberCommunitiesCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Static, so the base(...) call in the constructor can read it.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.FindMemberCommunitiesCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			// The comparison is exact and case-sensitive, so a name like OnFindMemberCommunities
			// takes the else branch and is only logged.
			if(methodName.Equals ("onFindMemberCommunities"))
			{
				DebugUtil.Log ("Invoking IFindMemberCommunitiesCallback.onFindMemberCommunities");
				try {
					// Expects two ints, then four strings. A wrong count or type throws, is
					// logged, and stops the call here.
					this.onFindMemberCommunities ((int)args [0], (int)args [1], (string)args [2], (string)args [3], (string)args [4], (string)args [5]);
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

		void onFindMemberCommunities (int callbackType, int callbackId, string communities, string more, string callbackContext, string exception)
		{
			DebugUtil.Log ("IFindMemberCommunitiesCallbackProxy.onFindMemberCommunities");
			try
			{
				var _communities = Evsarix.Bridge.JsonHelper.Deserialize<List<Community>>(communities);
				// Uses its own command type, although the list holds Community just as in the
				// community search.
				var _more = Evsarix.Bridge.JsonHelper.Deserialize<FindMemberCommunitiesCommand>(more);
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// Parsing runs in full first; an exception in any of the four steps is logged and
				// skips the dispatch.
				CallbackCenter.InvokeCallback<IFindMemberCommunitiesCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onFindMemberCommunities(_communities, _more, _callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
