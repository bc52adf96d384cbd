/*
 * Provides static entry points that need no instance. send builds a SendFriendRequestCommand for
 * an address, and find returns a FindFriendRequestMessagesCommand whose setters configure the
 * query. Neither method passes an object id.
 */
using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Messaging
{
    [BridgeObjectInfo(NativeClass="evsarix.android.messaging.FriendRequestMessages")]
    public class FriendRequestMessages : BridgeObject 
    {




        protected FriendRequestMessages (ObjectId objectId) : base(objectId) 
        {  }




        private static string _bridgeClassName = "evsarix.bridge.messaging.FriendRequestMessagesBridge";


        /// <summary>
        /// The address goes to JsonHelper as it is, with no null check here.
        /// </summary>
        public static SendFriendRequestCommand send(ISendableAddress targetAddress)
        {
            string targetAddressJson = JsonHelper.Serialize(targetAddress);

            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "send___SendFriendRequestCommand_SendableAddress", targetAddressJson);

            SendFriendRequestCommand returnValue = JsonHelper.Deserialize<SendFriendRequestCommand>(retJson);
            return returnValue;
        }



        public static FindFriendRequestMessagesCommand find()
        {
            string retJson = JniHelper.CallStatic<string>(_bridgeClassName, "find___FindFriendRequestMessagesCommand");

            FindFriendRequestMessagesCommand returnValue = JsonHelper.Deserialize<FindFriendRequestMessagesCommand>(retJson);
            return returnValue;
        }




    }
}
