/*
 * Relays the Java onFindCommunities result to an IFindCommunitiesCallback. Invoke unpacks six
 * positional arguments. The handler deserializes a community list, a FindCommunitiesCommand, the
 * context and the error, then CallbackCenter delivers them by callback type and id.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class IFindCommunitiesCallbackProxy : CallbackProxy<IFindCommunitiesCallback>
	{
		public IFindCommunitiesCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Given to the base constructor; it is static so the constructor initializer may reference
		/// it.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.FindCommunitiesCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			if(methodName.Equals ("onFindCommunities"))
			{
				DebugUtil.Log ("Invoking IFindCommunitiesCallback.onFindCommunities");
				try {
					// Six items, one more than the single-result proxies: two ints, then the list,
					// command, context and error strings.
					this.onFindCommunities ((int)args [0], (int)args [1], (string)args [2], (string)args [3], (string)args [4], (string)args [5]);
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

		void onFindCommunities (int callbackType, int callbackId, string communities, string more, string callbackContext, string exception)
		{
			DebugUtil.Log ("IFindCommunitiesCallbackProxy.onFindCommunities");
			try
			{
				var _communities = Evsarix.Bridge.JsonHelper.Deserialize<List<Community>>(communities);
				// The second JSON string is read as a FindCommunitiesCommand and is passed on
				// unchanged as the callback's second argument.
				var _more = Evsarix.Bridge.JsonHelper.Deserialize<FindCommunitiesCommand>(more);
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// Any exception from the four parses above skips this dispatch and is logged by
				// the catch.
				CallbackCenter.InvokeCallback<IFindCommunitiesCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onFindCommunities(_communities, _more, _callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
