/*
 * Represents a community as a message address on the native side, held in C# by object id. One
 * constructor takes a Community alone. The other also takes an install id and an app. Both
 * serialize their arguments, create the native object and adopt the id the bridge returns. The
 * accessors pass that id back to read the community, address type, install id or app, and setApp
 * changes the app.
 */
using Evsarix.Bridge;
using Evsarix.Membership;
using UnityEngine;

namespace Evsarix.Messaging
{
    [BridgeObjectInfo(NativeClass = "evsarix.android.messaging.CommunityTarget")]
    public class CommunityTarget : BridgeObject, IAddress, ITargetAddress
    {
        public CommunityTarget(Community community)
            : base(0)
        {
            string _community = JsonHelper.Serialize(community);
            // This call returns the native id directly as a long, not a BridgeResult, so Init runs
            // without an exception check.
            long _objectId = JniHelper.CallStatic<long>(_bridgeClassName, "CommunityTarget____Community", new object[] { _community });
            Init(_objectId);
        }

        public CommunityTarget(Community community, string installId, IApp app)
            : base(0)
        {
            string _community = JsonHelper.Serialize(community);
            // The install id is passed as a plain string, while the community and app are sent as
            // JSON.
            string _installId = installId;
            string _app = JsonHelper.Serialize(app);
            long _objectId = JniHelper.CallStatic<long>(_bridgeClassName, "CommunityTarget____Community_String_App", new object[] { _community, _installId, _app });
            Init(_objectId);
        }

        /// <summary>
        /// Do not use this constructor, use create object method in replace.
        /// </summary>
        protected CommunityTarget(ObjectId objectId)
            : base(objectId)
        {
        }

        private static string _bridgeClassName = "evsarix.bridge.messaging.CommunityTargetBridge";

        public Community getCommunity()
        {
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getCommunity___Community", new object[] { GetObjectId() });
            Community _ret = JsonHelper.Deserialize<Community>(_result);
            return _ret;
        }

        public AddressType getType()
        {
            // The address type crosses the bridge as an int, and SerializationHelper maps it back
            // to the AddressType enum.
            int _result = JniHelper.CallStatic<int>(_bridgeClassName, "getType___AddressType", new object[] { GetObjectId() });
            AddressType _ret = SerializationHelper.Deserialize<AddressType>(_result);
            return _ret;
        }

        public CommunityTarget setApp(IApp app)
        {
            string _app = JsonHelper.Serialize(app);
            // Returns a target decoded from the native reply, which allows calls to be chained.
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "setApp___CommunityTarget_App", new object[] { GetObjectId(), _app });
            CommunityTarget _ret = JsonHelper.Deserialize<CommunityTarget>(_result);
            return _ret;
        }

        public string getInstallId()
        {
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getInstallId___String", new object[] { GetObjectId() });
            string _ret = _result;
            return _ret;
        }

        public IApp getApp()
        {
            string _result = JniHelper.CallStatic<string>(_bridgeClassName, "getApp___App", new object[] { GetObjectId() });
            // The app is decoded from JSON into the IApp interface type.
            IApp _ret = JsonHelper.Deserialize<IApp>(_result);
            return _ret;
        }
    }
}
