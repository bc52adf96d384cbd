/*
 * Exposes a friend request message held by the bridge. Each method sends this object's id to the
 * bridge class and decodes the reply, which returns the text, the cargo, the related
 * acknowledgment, or a command for sending one.
 */
using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Messaging
{
    [BridgeObjectInfo(NativeClass="evsarix.android.messaging.FriendRequestMessage")]
    public class FriendRequestMessage : Message 
    {




        protected FriendRequestMessage (ObjectId objectId) : base(objectId) 
        {  }




        private static string _bridgeClassName = "evsarix.bridge.messaging.FriendRequestMessageBridge";


        /// <summary>
        /// The default string is sent to the bridge along with the id. The reply is returned as a
        /// raw string without JSON decoding, unlike the other getters here.
        /// </summary>
        public string getText(string defaultString)
        {
            string defaultString_ = defaultString;

            string retUnsigned = JniHelper.CallStatic<string>(_bridgeClassName, "getText___String_String", GetObjectId(), defaultString_);

            string returnValue = retUnsigned;
            return returnValue;
        }


        public JsonObject getCargo()
        {
            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "getCargo___JSONObject", GetObjectId());

            JsonObject returnValue = JsonHelper.Deserialize<JsonObject>(retJson);
            return returnValue;
        }


        /// <summary>
        /// acknowledgmentType passes through unchanged. The return value is a
        /// SendFriendRequestAcknowledgmentCommand decoded from the bridge's JSON reply.
        /// </summary>
        public SendFriendRequestAcknowledgmentCommand sendAcknowledgment(string acknowledgmentType)
        {
            string acknowledgmentType_ = acknowledgmentType;

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "sendAcknowledgment___SendFriendRequestAcknowledgmentCommand_String", GetObjectId(), acknowledgmentType_);

            SendFriendRequestAcknowledgmentCommand returnValue = JsonHelper.Deserialize<SendFriendRequestAcknowledgmentCommand>(retJson);
            return returnValue;
        }


        public FriendRequestAcknowledgment getAcknowledgment()
        {
            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "getAcknowledgment___FriendRequestAcknowledgment", GetObjectId());

            FriendRequestAcknowledgment returnValue = JsonHelper.Deserialize<FriendRequestAcknowledgment>(retJson);
            return returnValue;
        }


    }
}
