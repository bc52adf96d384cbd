/*
 * Represents an acknowledgment object held by the bridge that refers back to a
 * FriendRequestMessage. An instance either is created from a JSON object plus a message through
 * the bridge, or wraps an existing id. getMessage fetches the message through the bridge.
 */
using System;
using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Messaging
{
    [BridgeObjectInfo(NativeClass="evsarix.android.messaging.FriendRequestAcknowledgment")]
    public class FriendRequestAcknowledgment : Acknowledgment 
    {






        public FriendRequestAcknowledgment (JsonObject json, FriendRequestMessage message) : base(0L)
        {
            string json_ = JsonHelper.Serialize(json);
            string message_ = JsonHelper.Serialize(message);
            // The base constructor receives 0L. The long in the bridge reply is handed to Init
            // only when the reply is not an exception; an exception is thrown from this
            // constructor instead.
            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "FriendRequestAcknowledgment____JSONObject_FriendRequestMessage", json_, message_);
            BridgeResult<long> returnValueWrapper = JsonHelper.DeserializeBridgeResult<long>(retJson);
            if (returnValueWrapper.Kind == BridgeResult<long>.Type.Exception)
            {
                throw returnValueWrapper.Exception;
            }
            Init(returnValueWrapper.Value);
        } 




        protected FriendRequestAcknowledgment (ObjectId objectId) : base(objectId) 
        {  }




        private static string _bridgeClassName = "evsarix.bridge.messaging.FriendRequestAcknowledgmentBridge";


        public FriendRequestMessage getMessage()
        {
            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "getMessage___FriendRequestMessage", GetObjectId());

            FriendRequestMessage returnValue = JsonHelper.Deserialize<FriendRequestMessage>(retJson);
            return returnValue;
        }


    }
}
