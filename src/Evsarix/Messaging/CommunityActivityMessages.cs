/*
 * Provides a static entry point for looking up community-activity messages.
 */
using Evsarix.Bridge;
using UnityEngine;

namespace Evsarix.Messaging
{
    [BridgeObjectInfo(NativeClass = "evsarix.android.messaging.CommunityActivityMessages")]
    public class CommunityActivityMessages : BridgeObject
    {
        /// <summary>
        /// Do not use this constructor, use create object method in replace.
        /// </summary>
        protected CommunityActivityMessages(ObjectId objectId)
            : base(objectId)
        {
        }

        private static string _bridgeClassName = "evsarix.bridge.messaging.CommunityActivityMessagesBridge";

        /// <summary>
        /// Being static, it needs no object id. The bridge is called with an empty argument array,
        /// and its JSON reply becomes a new FindCommunityActivityMessagesCommand to configure and
        /// run.
        /// </summary>
        public static FindCommunityActivityMessagesCommand find()
        {
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "find___FindCommunityActivityMessagesCommand", new object[] { });
            FindCommunityActivityMessagesCommand _ret = JsonHelper.Deserialize<FindCommunityActivityMessagesCommand>(_result);
            return _ret;
        }
    }
}
