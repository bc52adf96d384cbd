/*
 * Bridges the Java onCreateCommunity call into C#. Invoke checks the name and unpacks two ints and
 * three strings. The handler turns the strings into a Community, a CallbackContext and an
 * EvsarixException, then CallbackCenter picks the receiving ICreateCommunityCallback by type and
 * id.
 */
using System;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class ICreateCommunityCallbackProxy : CallbackProxy<ICreateCommunityCallback>
	{
		public ICreateCommunityCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Names the matching Java proxy class for the base constructor.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.CreateCommunityCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			// Any other method name falls to the else branch and is only logged; nothing is thrown
			// back to the caller.
			if(methodName.Equals ("onCreateCommunity"))
			{
				DebugUtil.Log ("Invoking ICreateCommunityCallback.onCreateCommunity");
				try {
					this.onCreateCommunity ((int)args [0], (int)args [1], (string)args [2], (string)args [3], (string)args [4]);
				} catch(Exception e) {
					DebugUtil.Log ("Invocation error", e);
				}
			}
			else
			{
				DebugUtil.Log ("Invocation error, no such method:" + methodName);
			}
			// Returns null in every branch, so the Java side receives no result object.
			return null;
		}

		void onCreateCommunity (int callbackType, int callbackId, string community, string callbackContext, string exception)
		{
			DebugUtil.Log ("ICreateCommunityCallbackProxy.onCreateCommunity");
			try
			{
				var _community = Evsarix.Bridge.JsonHelper.Deserialize<Community>(community);
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// Runs only after all three parses succeed; errors from parsing or dispatch are
				// caught and logged below.
				CallbackCenter.InvokeCallback<ICreateCommunityCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onCreateCommunity(_community, _callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
