/// Generated code. Do not modify.
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Screenrecorder
{
	/// <summary>
	/// Derives from EvsarixException, so handlers for that base type also catch this exception and
	/// its subclass ScreenRecorderNotAvailableException.
	/// </summary>
	[BridgeObjectInfo(NativeClass="evsarix.android.screenrecorder.ScreenRecorderException")]
	public class ScreenRecorderException: Evsarix.EvsarixException
	{
		public ScreenRecorderException(string msg) : base(msg) {}
		protected ScreenRecorderException(ObjectId objectId): base(objectId) {}
	}
}
