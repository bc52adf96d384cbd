/// Generated code. Do not modify.
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Screenrecorder
{
	/// <summary>
	/// Static entry point. Four factories each hand back a command object to configure and execute,
	/// and four queries report recorder state as bools.
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.screenrecorder.ScreenRecorders")]
	public class ScreenRecorders: Evsarix.Bridge.BridgeObject
	{
		protected ScreenRecorders(ObjectId objectId): base(objectId) {}

		private static string _bridgeClassName = "evsarix.bridge.screenrecorder.ScreenRecordersBridge";

		/// <summary>
		/// Each factory gets its command from JsonHelper.Deserialize, which is the only way the
		/// protected command constructors are reached in this document.
		/// </summary>
		public static StartScreenRecordingCommand startRecording()
		{
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "startRecording___StartScreenRecordingCommand");
			return JsonHelper.Deserialize<StartScreenRecordingCommand>(_result);
		}

		public static StopScreenRecordingCommand stopRecording()
		{
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "stopRecording___StopScreenRecordingCommand");
			return JsonHelper.Deserialize<StopScreenRecordingCommand>(_result);
		}

		public static PreviewScreenRecordingCommand previewRecording()
		{
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "previewRecording___PreviewScreenRecordingCommand");
			return JsonHelper.Deserialize<PreviewScreenRecordingCommand>(_result);
		}

		public static DiscardScreenRecordingPreviewCommand discardPreview()
		{
			string _result = JniHelper.CallStatic<string>(_bridgeClassName, "discardPreview___DiscardScreenRecordingPreviewCommand");
			return JsonHelper.Deserialize<DiscardScreenRecordingPreviewCommand>(_result);
		}

		public static bool isRecorderAvailable()
		{
			return JniHelper.CallStatic<bool>(_bridgeClassName, "isRecorderAvailable___boolean");
		}

		public static bool isRecording()
		{
			return JniHelper.CallStatic<bool>(_bridgeClassName, "isRecording___boolean");
		}

		public static bool isPreviewAvailable()
		{
			return JniHelper.CallStatic<bool>(_bridgeClassName, "isPreviewAvailable___boolean");
		}

		public static bool isPreviewShowing()
		{
			return JniHelper.CallStatic<bool>(_bridgeClassName, "isPreviewShowing___boolean");
		}
	}
}
