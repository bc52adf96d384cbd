/// Generated code. Do not modify.
using System;
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Screenrecorder
{
	/// <summary>
	/// Command object returned by ScreenRecorders.startRecording. A caller sets the microphone,
	/// duration and callback through the chained setters and then calls execute.
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.screenrecorder.StartScreenRecordingCommand")]
	public class StartScreenRecordingCommand: Evsarix.Bridge.BridgeObject
	{
		/// <summary>
		/// The constructor is protected. Instances arrive through JsonHelper.Deserialize, as in
		/// startRecording and in the setters below.
		/// </summary>
		protected StartScreenRecordingCommand(ObjectId objectId): base(objectId) {}

		private static string _bridgeClassName = "evsarix.bridge.screenrecorder.StartScreenRecordingCommandBridge";

		public StartScreenRecordingCommand setMicrophoneEnabled(bool microphoneEnabled)
		{
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setMicrophoneEnabled___StartScreenRecordingCommand_boolean", GetObjectId(), microphoneEnabled);
			return JsonHelper.Deserialize<StartScreenRecordingCommand>(_result);
		}

		public bool isMicrophoneEnabled()
		{
			return JniHelper.CallStatic<bool>(_bridgeClassName, "isMicrophoneEnabled___boolean", GetObjectId());
		}

		public StartScreenRecordingCommand setDuration(double timeInterval)
		{
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setDuration___StartScreenRecordingCommand_double", GetObjectId(), timeInterval);
			return JsonHelper.Deserialize<StartScreenRecordingCommand>(_result);
		}

		public double getDuration()
		{
			return JniHelper.CallStatic<double>(_bridgeClassName, "getDuration___double", GetObjectId());
		}

		public StartScreenRecordingCommand setCallback(IStartScreenRecordingCallback callback)
		{
			// IStartScreenRecordingCallbackDelegates, which forwards onStartRecording and
			// onInterruptRecording to plain delegates, is a typical argument here. CallbackCenter
			// stores the callback under the returned id.
			int __callback_id = CallbackCenter.RegisterInlineCallback<IStartScreenRecordingCallback>(callback);
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___StartScreenRecordingCommand_StartScreenRecordingCallback", GetObjectId(), __callback_id);
			return JsonHelper.Deserialize<StartScreenRecordingCommand>(_result);
		}

		public IStartScreenRecordingCallback getCallback()
		{
			int __callback_id = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___StartScreenRecordingCallback", GetObjectId());
			// Reads the inline callback that CallbackCenter holds under the id the bridge returns.
			return CallbackCenter.GetInlineCallback<IStartScreenRecordingCallback>(__callback_id);
		}


		public void execute()
		{
			JniHelper.CallStatic(_bridgeClassName, "execute___Void", GetObjectId());
		}

		public StartScreenRecordingCommand setCallbackContext(CallbackContext callbackContext)
		{
			string callbackContext_json = JsonHelper.Serialize(callbackContext);
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___StartScreenRecordingCommand_CallbackContext", GetObjectId(), callbackContext_json);
			return JsonHelper.Deserialize<StartScreenRecordingCommand>(_result);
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
			// A BridgeResult of Kind Exception is rethrown unchanged to the caller of validate.
			// Any other kind lets validate return without effect.
			if (result.Kind == BridgeResult<object>.Type.Exception)
			{
				throw result.Exception;
			}
		}
	}
}
