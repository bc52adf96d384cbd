/// Generated code. Do not modify.
using System;
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Screenrecorder
{
	/// <summary>
	/// Command object returned by ScreenRecorders.stopRecording. It takes only a callback and a
	/// callback context, with no recording options of its own.
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.screenrecorder.StopScreenRecordingCommand")]
	public class StopScreenRecordingCommand: Evsarix.Bridge.BridgeObject
	{
		protected StopScreenRecordingCommand(ObjectId objectId): base(objectId) {}

		private static string _bridgeClassName = "evsarix.bridge.screenrecorder.StopScreenRecordingCommandBridge";

		public StopScreenRecordingCommand setCallback(IStopScreenRecordingCallback callback)
		{
			// The IStopScreenRecordingCallback is stored in CallbackCenter and identified by the
			// integer id returned here. IStopScreenRecordingCallbackDelegates is a ready-made
			// implementation.
			int __callback_id = CallbackCenter.RegisterInlineCallback<IStopScreenRecordingCallback>(callback);
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___StopScreenRecordingCommand_StopScreenRecordingCallback", GetObjectId(), __callback_id);
			return JsonHelper.Deserialize<StopScreenRecordingCommand>(_result);
		}

		public IStopScreenRecordingCallback getCallback()
		{
			int __callback_id = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___StopScreenRecordingCallback", GetObjectId());
			// The lookup uses the id the bridge returns with the IStopScreenRecordingCallback type.
			return CallbackCenter.GetInlineCallback<IStopScreenRecordingCallback>(__callback_id);
		}


		public void execute()
		{
			JniHelper.CallStatic(_bridgeClassName, "execute___Void", GetObjectId());
		}

		public StopScreenRecordingCommand setCallbackContext(CallbackContext callbackContext)
		{
			string callbackContext_json = JsonHelper.Serialize(callbackContext);
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___StopScreenRecordingCommand_CallbackContext", GetObjectId(), callbackContext_json);
			return JsonHelper.Deserialize<StopScreenRecordingCommand>(_result);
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
			// Any result Kind other than Exception means validate completes without throwing.
			if (result.Kind == BridgeResult<object>.Type.Exception)
			{
				throw result.Exception;
			}
		}
	}
}
