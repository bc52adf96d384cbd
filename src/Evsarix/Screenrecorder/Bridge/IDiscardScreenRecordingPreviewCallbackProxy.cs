/*
 * Routes native calls for the discard-preview callback to the C# callback held in CallbackCenter.
 * Invoke dispatches by method name and casts the raw arguments. The private onDiscardPreview turns
 * the two JSON strings into a CallbackContext and an EvsarixException, then has CallbackCenter
 * call onDiscardPreview on the callback registered under the given type and id. Errors at either
 * stage are only logged, and Invoke always returns null.
 */
using System;
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Screenrecorder.Bridge
{
	public class IDiscardScreenRecordingPreviewCallbackProxy: Evsarix.Bridge.CallbackProxy<IDiscardScreenRecordingPreviewCallback>
	{
		public IDiscardScreenRecordingPreviewCallbackProxy() : base(sNativeClassName) {}
		private static string sNativeClassName = "evsarix.bridge.screenrecorder.DiscardScreenRecordingPreviewCallbackProxy";

		/// <summary>
		/// <para>Invoke</para>
		/// </summary>
		public override AndroidJavaObject Invoke(string methodName, object[] args)
		{
			if (methodName.Equals("onDiscardPreview"))
			{
				DebugUtil.Log("Invoking IDiscardScreenRecordingPreviewCallback.onDiscardPreview");
				try
				{
					// args must hold callbackType and callbackId as ints, followed by the context
					// and exception as JSON strings. A wrong type throws InvalidCastException and
					// a short array throws IndexOutOfRangeException; the catch below logs both.
					onDiscardPreview(
						(int)args[0],
						(int)args[1],
						(string)args[2],
						(string)args[3]
					);
				}
				catch (Exception ex)
				{
					DebugUtil.Log("Invocation error", ex);
				}
			}
			else
			{
				DebugUtil.Log("Invocation error, no such method:" + methodName);
			}
			return null;
		}


		private void onDiscardPreview(int callbackType, int callbackId, string callbackContext, string exception)
		{
			DebugUtil.Log("IDiscardScreenRecordingPreviewCallbackProxy.onDiscardPreview");
			try
			{
				CallbackContext _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
				EvsarixException _exception = JsonHelper.Deserialize<EvsarixException>(exception);
				CallbackCenter.InvokeCallback<IDiscardScreenRecordingPreviewCallback>(callbackType, callbackId,
					delegate(IDiscardScreenRecordingPreviewCallback instance)
				{
					instance.onDiscardPreview(
						_callbackContext,
						_exception
					);
					return;
				}
				, false);
			}
			catch (Exception ex)
			{
				DebugUtil.LogException(ex);
			}
		}
	}
}
