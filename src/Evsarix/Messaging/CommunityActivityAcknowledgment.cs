/*
 * Wraps a native community-activity acknowledgment that C# holds only by object id. The public
 * constructor serializes its JSON object and message, asks the bridge class to build the native
 * object, and adopts the id it returns. getMessage then reads the linked message back through that
 * id.
 */
using Evsarix.Bridge;
using Evsarix.Membership;
using UnityEngine;

namespace Evsarix.Messaging
{
    [BridgeObjectInfo(NativeClass = "evsarix.android.messaging.CommunityActivityAcknowledgment")]
    public class CommunityActivityAcknowledgment : Acknowledgment
    {
        public CommunityActivityAcknowledgment(JsonObject json, CommunityActivityMessage message)
            : base(0)
        {
            // Base is built with 0, and Init sets the real id only after the native call succeeds,
            // so a failed creation throws before any id is assigned.
            string _json = JsonHelper.Serialize(json);
            string _message = JsonHelper.Serialize(message);
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "CommunityActivityAcknowledgment____JSONObject_CommunityActivityMessage", new object[] { _json, _message });
            BridgeResult<long> _bridge_ret = JsonHelper.DeserializeBridgeResult<long>(_result);
            // The bridge reply carries either a value or an exception; the exception is rethrown
            // here.
            if (_bridge_ret.Kind == BridgeResult<long>.Type.Exception)
                throw _bridge_ret.Exception;
            Init(_bridge_ret.Value);
        }

        /// <summary>
        /// Do not use this constructor, use create object method in replace.
        /// </summary>
        protected CommunityActivityAcknowledgment(ObjectId objectId)
            : base(objectId)
        {
        }

        private static string _bridgeClassName = "evsarix.bridge.messaging.CommunityActivityAcknowledgmentBridge";

        /// <summary>
        /// The message comes back as JSON and is decoded into a CommunityActivityMessage.
        /// </summary>
        public CommunityActivityMessage getMessage()
        {
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getMessage___CommunityActivityMessage", new object[] { GetObjectId() });
            CommunityActivityMessage _ret = JsonHelper.Deserialize<CommunityActivityMessage>(_result);
            return _ret;
        }
    }
}
