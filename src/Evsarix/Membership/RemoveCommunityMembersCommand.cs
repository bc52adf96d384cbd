/*
 * Wraps a native membership command, identified by an ObjectId, and forwards every operation to
 * static methods of a bridge class through JniHelper, always passing the id first. Values cross
 * the boundary as JSON: getters deserialize the returned string, setCallbackContext serializes its
 * argument first, and validate decodes a BridgeResult and rethrows any exception it carries.
 * Callback objects never cross directly; setCallback registers the managed object with
 * CallbackCenter and sends its int id, and getCallback resolves the id that comes back. The
 * setters return the command deserialized from the bridge's reply rather than this, so chained
 * calls act on that returned object.
 */
using System;
using System.Collections.Generic;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    [BridgeObjectInfo (NativeClass="evsarix.android.membership.RemoveCommunityMembersCommand")]
    public class RemoveCommunityMembersCommand : BridgeObject
    {
        /// <summary>
        /// Protected, so outside code cannot construct it; instances are expected to come from
        /// elsewhere, such as the objects the setters below deserialize.
        /// </summary>
        protected RemoveCommunityMembersCommand(ObjectId objectId) : base(objectId) {}
        private static string _bridgeClassName = "evsarix.bridge.membership.RemoveCommunityMembersCommandBridge";

        public   Community getCommunity()
        {
            // In each method string, the part after the triple underscore names the return type
            // and then the parameter types, for example getMembers___Member returns a list of
            // Member; the string has to match the bridge method exactly.
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getCommunity___Community", new object[] { GetObjectId() });
            return JsonHelper.Deserialize<Community>(json);
        }

        public   List<Member> getMembers()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getMembers___Member", new object[] { GetObjectId() });
            return JsonHelper.Deserialize<List<Member>>(json);
        }

        public   void validate()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", new object[] { GetObjectId() });
            // A JSON result comes back whether the check passes or not; only an Exception kind is
            // acted on, and any other kind returns normally with no value.
            BridgeResult<object> result = JsonHelper.DeserializeBridgeResult<object>(json);
            if (result.Kind == BridgeResult<object>.Type.Exception)
            {
                throw result.Exception;
            }
        }

        public   void execute()
        {
            // No result or error is decoded from this call, unlike validate, so call validate
            // first if failures should surface as an exception here.
            JniHelper.CallStatic(_bridgeClassName, "execute___Void", new object[] { GetObjectId() });
        }

        public   RemoveCommunityMembersCommand setCallback(IRemoveCommunityMembersCallback callback)
        {
            // The callback is registered before the bridge call, so its id already exists in
            // CallbackCenter when native code receives it; nothing here undoes the registration if
            // the bridge call fails.
            int callbackId = CallbackCenter.RegisterInlineCallback<IRemoveCommunityMembersCallback>(callback);
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___RemoveCommunityMembersCommand_RemoveCommunityMembersCallback", new object[] { GetObjectId(), callbackId });
            return JsonHelper.Deserialize<RemoveCommunityMembersCommand>(json);
        }

        public   IRemoveCommunityMembersCallback getCallback()
        {
            int callbackId = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___RemoveCommunityMembersCallback", new object[] { GetObjectId() });
            // The native command stores only the int id, and this maps it back to whatever managed
            // object CallbackCenter holds under that id.
            return CallbackCenter.GetInlineCallback<IRemoveCommunityMembersCallback>(callbackId);
        }

        public   RemoveCommunityMembersCommand setInvokeAllCallbacks(bool invokeAllCallbacks)
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setInvokeAllCallbacks___RemoveCommunityMembersCommand_boolean", new object[] { GetObjectId(), invokeAllCallbacks });
            return JsonHelper.Deserialize<RemoveCommunityMembersCommand>(json);
        }

        public   bool isInvokeAllCallbacks()
        {
            return JniHelper.CallStatic<bool>(_bridgeClassName, "isInvokeAllCallbacks___boolean", new object[] { GetObjectId() });
        }

        public   RemoveCommunityMembersCommand setCallbackContext(CallbackContext callbackContext)
        {
            // The context crosses as a JSON string, the inverse of getCallbackContext, which
            // deserializes the stored value on each read.
            string contextJson = JsonHelper.Serialize(callbackContext);
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___RemoveCommunityMembersCommand_CallbackContext", new object[] { GetObjectId(), contextJson });
            return JsonHelper.Deserialize<RemoveCommunityMembersCommand>(json);
        }

        public   CallbackContext getCallbackContext()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", new object[] { GetObjectId() });
            return JsonHelper.Deserialize<CallbackContext>(json);
        }
    }
}
