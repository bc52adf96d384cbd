/*
 * Routes the Java onFindInstalledApps call to an IFindInstalledAppsCallback. Invoke checks the
 * name and unpacks two ints and four strings. The handler deserializes an app list, a
 * FindInstalledAppsCommand, the context and the error, then CallbackCenter delivers them by
 * callback type and id.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Membership.Bridge
{
	public class IFindInstalledAppsCallbackProxy : CallbackProxy<IFindInstalledAppsCallback>
	{
		public IFindInstalledAppsCallbackProxy () : base(sNativeClassName)
		{

		}

		/// <summary>
		/// Static, so it can be passed to the base constructor.
		/// </summary>
		private static string sNativeClassName = "evsarix.bridge.membership.FindInstalledAppsCallbackProxy";

		public override AndroidJavaObject Invoke (string methodName, object[] args)
		{
			if(methodName.Equals ("onFindInstalledApps"))
			{
				DebugUtil.Log ("Invoking IFindInstalledAppsCallback.onFindInstalledApps");
				try {
					// A failed cast here is logged with its exception, and the handler is not
					// entered.
					this.onFindInstalledApps ((int)args [0], (int)args [1], (string)args [2], (string)args [3], (string)args [4], (string)args [5]);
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

		void onFindInstalledApps (int callbackType, int callbackId, string apps, string more, string callbackContext, string exception)
		{
			DebugUtil.Log ("IFindInstalledAppsCallbackProxy.onFindInstalledApps");
			try
			{
				// Elements are deserialized as the interface type IApp; a failure here is caught
				// below and suppresses the callback.
				var _apps = Evsarix.Bridge.JsonHelper.Deserialize<List<IApp>>(apps);
				var _more = Evsarix.Bridge.JsonHelper.Deserialize<FindInstalledAppsCommand>(more);
				var _callbackContext = Evsarix.Bridge.JsonHelper.Deserialize<CallbackContext>(callbackContext);
				var _exception = Evsarix.Bridge.JsonHelper.Deserialize<EvsarixException>(exception);

				// Receives the values captured above only after every parse has completed.
				CallbackCenter.InvokeCallback<IFindInstalledAppsCallback> (callbackType, callbackId, (instance) =>
				{
					instance.onFindInstalledApps(_apps, _more, _callbackContext, _exception);
				}, false);
			} catch(Exception e) {
				DebugUtil.LogException (e);
			}
		}
	}
}
