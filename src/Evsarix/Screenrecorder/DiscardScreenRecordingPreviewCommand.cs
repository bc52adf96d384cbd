/// Generated code. Do not modify.
using System;
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Screenrecorder
{
	/// <summary>
	/// Command object handed out by ScreenRecorders.discardPreview. Each setter returns a
	/// DiscardScreenRecordingPreviewCommand, so the setters can be chained before execute.
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.screenrecorder.DiscardScreenRecordingPreviewCommand")]
	public class DiscardScreenRecordingPreviewCommand: Evsarix.Bridge.BridgeObject
	{
		/// <summary>
		/// The constructor is protected, so outside code never uses new. The instances in this
		/// document come from JsonHelper.Deserialize instead.
		/// </summary>
		protected DiscardScreenRecordingPreviewCommand(ObjectId objectId): base(objectId) {}

		private static string _bridgeClassName = "evsarix.bridge.screenrecorder.DiscardScreenRecordingPreviewCommandBridge";

		public DiscardScreenRecordingPreviewCommand setCallback(IDiscardScreenRecordingPreviewCallback callback)
		{
			// CallbackCenter keeps the callback under the integer id it returns. Registration runs
			// before deserialization, so it has already happened even if that later step throws.
			int __callback_id = CallbackCenter.RegisterInlineCallback<IDiscardScreenRecordingPreviewCallback>(callback);
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___DiscardScreenRecordingPreviewCommand_DiscardScreenRecordingPreviewCallback", GetObjectId(), __callback_id);
			return JsonHelper.Deserialize<DiscardScreenRecordingPreviewCommand>(_result);
		}

		public IDiscardScreenRecordingPreviewCallback getCallback()
		{
			int __callback_id = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___DiscardScreenRecordingPreviewCallback", GetObjectId());
			return CallbackCenter.GetInlineCallback<IDiscardScreenRecordingPreviewCallback>(__callback_id);
		}


		public void execute()
		{
			JniHelper.CallStatic(_bridgeClassName, "execute___Void", GetObjectId());
		}

		public DiscardScreenRecordingPreviewCommand setCallbackContext(CallbackContext callbackContext)
		{
			string callbackContext_json = JsonHelper.Serialize(callbackContext);
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___DiscardScreenRecordingPreviewCommand_CallbackContext", GetObjectId(), callbackContext_json);
			return JsonHelper.Deserialize<DiscardScreenRecordingPreviewCommand>(_result);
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
			// Only a result whose Kind is Exception throws, and it rethrows the exception object
			// that the result carries. Every other kind returns normally, so validate reports
			// failure only by throwing.
			if (result.Kind == BridgeResult<object>.Type.Exception)
			{
				throw result.Exception;
			}
		}
	}
}
