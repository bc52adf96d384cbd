/*
 * Channels wraps a native object by its ObjectId; find calls a fixed static method on the Java
 * bridge class and deserializes the returned JSON into a FindChannelsCommand.
 */
using Evsarix.Bridge;
using System;
namespace Evsarix.Messaging {

	[BridgeObjectInfo(NativeClass="evsarix.android.messaging.Channels")]
	public class Channels : BridgeObject {
		protected Channels(ObjectId objectId):base(objectId) {
		}
		private static string _bridgeClassName = "evsarix.bridge.messaging.ChannelsBridge";
		public static FindChannelsCommand find(){
			string jsonResult = JniHelper.CallStatic<String>(_bridgeClassName, "find___FindChannelsCommand");
			FindChannelsCommand returnValue = JsonHelper.Deserialize<FindChannelsCommand>(jsonResult);
			return returnValue;
		}
	}
}
