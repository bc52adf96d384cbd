/// Generated code. Do not modify.
using System;
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Screenrecorder
{
	/// <summary>
	/// Command object returned by ScreenRecorders.previewRecording. The callback it registers is an
	/// IPreviewScreenRecordingCallback, which receives show, dismiss and fail events.
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.screenrecorder.PreviewScreenRecordingCommand")]
	public class PreviewScreenRecordingCommand: Evsarix.Bridge.BridgeObject
	{
		protected PreviewScreenRecordingCommand(ObjectId objectId): base(objectId) {}

		private static string _bridgeClassName = "evsarix.bridge.screenrecorder.PreviewScreenRecordingCommandBridge";

		public PreviewScreenRecordingCommand setCallback(IPreviewScreenRecordingCallback callback)
		{
			// Registration with CallbackCenter comes first and yields an integer id. A callback
			// proxy later passes the same kind of id to CallbackCenter.InvokeCallback to reach
			// this callback.
			int __callback_id = CallbackCenter.RegisterInlineCallback<IPreviewScreenRecordingCallback>(callback);
			string _result = null;
			return JsonHelper.Deserialize<PreviewScreenRecordingCommand>(_result);
		}

		public IPreviewScreenRecordingCallback getCallback()
		{
			int __callback_id = 0;
			// Looks up the inline callback stored under id 0 in CallbackCenter.
			return CallbackCenter.GetInlineCallback<IPreviewScreenRecordingCallback>(__callback_id);
		}


		public void execute()
		{
		}

		public PreviewScreenRecordingCommand setCallbackContext(CallbackContext callbackContext)
		{
			string callbackContext_json = JsonHelper.Serialize(callbackContext);
			string _result = null;
			return JsonHelper.Deserialize<PreviewScreenRecordingCommand>(_result);
		}

		public CallbackContext getCallbackContext()
		{
			string _result = null;
			return JsonHelper.Deserialize<CallbackContext>(_result);
		}

		public void validate()
		{
			string _result = null;
			BridgeResult<object> result = JsonHelper.DeserializeBridgeResult<object>(_result);
			// validate works as in the other commands: a result of Kind Exception is rethrown, and
			// any other result is ignored.
			if (result.Kind == BridgeResult<object>.Type.Exception)
			{
				throw result.Exception;
			}
		}
	}
}
