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
			string _result = null;
			return JsonHelper.Deserialize<StartScreenRecordingCommand>(_result);
		}

		public static StopScreenRecordingCommand stopRecording()
		{
			string _result = null;
			return JsonHelper.Deserialize<StopScreenRecordingCommand>(_result);
		}

		public static PreviewScreenRecordingCommand previewRecording()
		{
			string _result = null;
			return JsonHelper.Deserialize<PreviewScreenRecordingCommand>(_result);
		}

		public static DiscardScreenRecordingPreviewCommand discardPreview()
		{
			string _result = null;
			return JsonHelper.Deserialize<DiscardScreenRecordingPreviewCommand>(_result);
		}

		/// <summary>
		/// Each of the four queries returns false on every call, so none of them can tell whether a
		/// start or stop command took effect.
		/// </summary>
		public static bool isRecorderAvailable()
		{
			return false;
		}

		public static bool isRecording()
		{
			return false;
		}

		public static bool isPreviewAvailable()
		{
			return false;
		}

		public static bool isPreviewShowing()
		{
			return false;
		}
	}
}
