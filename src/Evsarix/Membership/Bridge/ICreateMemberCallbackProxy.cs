/*
 * Turns the Java onCreateMember call into a typed C# callback. Invoke validates the name and casts
 * the positional arguments. The handler deserializes the member, context and error strings, and
 * CallbackCenter delivers them to the ICreateMemberCallback identified by callback type and id.
 */
using System;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class ICreateMemberCallbackProxy : CallbackProxy<ICreateMemberCallback>
	{
		public ICreateMemberCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Static, so it is available while the base constructor runs.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.CreateMemberCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			if(methodName.Equals ("onCreateMember"))
			{
				DebugUtil.Log ("Invoking ICreateMemberCallback.onCreateMember");
				try {
					// Indexes 0 and 1 must hold boxed ints and indexes 2 to 4 strings; otherwise
					// the cast throws and the catch only logs it.
					this.onCreateMember ((int)args [0], (int)args [1], (string)args [2], (string)args [3], (string)args [4]);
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

		void onCreateMember (int callbackType, int callbackId, string member, string callbackContext, string exception)
		{
			DebugUtil.Log ("ICreateMemberCallbackProxy.onCreateMember");
			try
			{
				var _member = Evsarix.Bridge.JsonHelper.Deserialize<Member>(member);
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// Dispatch is reached only when every Deserialize call above returned without
				// throwing.
				CallbackCenter.InvokeCallback<ICreateMemberCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onCreateMember(_member, _callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
