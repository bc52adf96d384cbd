/// Generated code. Do not modify.
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Screenrecorder
{
	/// <summary>
	/// Subclass of ScreenRecorderException. A catch for it must come before catches for
	/// ScreenRecorderException or EvsarixException, because C# rejects a catch for a derived type
	/// placed after one for its base.
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.screenrecorder.ScreenRecorderNotAvailableException")]
	public class ScreenRecorderNotAvailableException: ScreenRecorderException
	{
		public ScreenRecorderNotAvailableException(string msg) : base(msg) {}
		protected ScreenRecorderNotAvailableException(ObjectId objectId): base(objectId) {}
	}
}
