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
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___PreviewScreenRecordingCommand_PreviewScreenRecordingCallback", GetObjectId(), __callback_id);
			return JsonHelper.Deserialize<PreviewScreenRecordingCommand>(_result);
		}

		public IPreviewScreenRecordingCallback getCallback()
		{
			int __callback_id = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___PreviewScreenRecordingCallback", GetObjectId());
			// Looks up the inline callback stored under the id the bridge returns in CallbackCenter.
			return CallbackCenter.GetInlineCallback<IPreviewScreenRecordingCallback>(__callback_id);
		}


		public void execute()
		{
			JniHelper.CallStatic(_bridgeClassName, "execute___Void", GetObjectId());
		}

		public PreviewScreenRecordingCommand setCallbackContext(CallbackContext callbackContext)
		{
			string callbackContext_json = JsonHelper.Serialize(callbackContext);
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___PreviewScreenRecordingCommand_CallbackContext", GetObjectId(), callbackContext_json);
			return JsonHelper.Deserialize<PreviewScreenRecordingCommand>(_result);
		}

		public CallbackContext getCallbackContext()
		{
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", GetObjectId());
			return JsonHelper.Deserialize<CallbackContext>(_result);
		}

		public void validate()
		{
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", GetObjectId());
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
