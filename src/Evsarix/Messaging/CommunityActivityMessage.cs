/*
 * Gives C# access to a native community-activity message through its object id. Each method sends
 * that id to a static bridge method and converts the reply: text stays a string, and objects are
 * decoded from JSON. Only the protected id constructor exists, so instances arise from decoded
 * bridge replies rather than from callers.
 */
using Evsarix.Bridge;
using Evsarix.Membership;
using UnityEngine;

namespace Evsarix.Messaging
{
    [BridgeObjectInfo(NativeClass = "evsarix.android.messaging.CommunityActivityMessage")]
    public class CommunityActivityMessage : Message
    {
        /// <summary>
        /// Do not use this constructor, use create object method in replace.
        /// </summary>
        protected CommunityActivityMessage(ObjectId objectId)
            : base(objectId)
        {
        }

        private static string _bridgeClassName = "evsarix.bridge.messaging.CommunityActivityMessageBridge";

        /// <summary>
        /// The default string goes to the native side together with the id. Whether it or the
        /// message text is returned is decided there.
        /// </summary>
        public string getText(string defaultString)
        {
            string _arg_defaultString = defaultString;
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getText___String_String", new object[] { GetObjectId(), _arg_defaultString });
            string _ret = _result;
            return _ret;
        }

        public SendCommunityActivityAcknowledgmentCommand sendAcknowledgment()
        {
            // The reply is decoded into a SendCommunityActivityAcknowledgmentCommand and returned;
            // nothing here runs it.
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "sendAcknowledgment___SendCommunityActivityAcknowledgmentCommand", new object[] { GetObjectId() });
            SendCommunityActivityAcknowledgmentCommand _ret = JsonHelper.Deserialize<SendCommunityActivityAcknowledgmentCommand>(_result);
            return _ret;
        }

        public CommunityActivityAcknowledgment getAcknowledgment()
        {
            // Returns the acknowledgment decoded from the native reply.
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getAcknowledgment___CommunityActivityAcknowledgment", new object[] { GetObjectId() });
            CommunityActivityAcknowledgment _ret = JsonHelper.Deserialize<CommunityActivityAcknowledgment>(_result);
            return _ret;
        }
    }
}
