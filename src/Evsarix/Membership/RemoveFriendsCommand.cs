/*
 * Exposes a native command for removing friends, keyed by an ObjectId, with each method as one
 * static call on the bridge class via JniHelper. The friend ids, the callback context and the
 * validation result come back as JSON and are deserialized on every call, so nothing is cached on
 * the managed side. setCallback sends an id obtained from CallbackCenter instead of the callback
 * object, and getCallback reverses that mapping. Nothing here enforces an order between the
 * setters, validate and execute, and each setter returns the command deserialized from the bridge
 * reply.
 */
using System;
using System.Collections.Generic;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    [BridgeObjectInfo (NativeClass="evsarix.android.membership.RemoveFriendsCommand")]
    public class RemoveFriendsCommand : BridgeObject
    {
        /// <summary>
        /// Only reachable from derived types or reflection; callers get instances from the bridge,
        /// not through new.
        /// </summary>
        protected RemoveFriendsCommand(ObjectId objectId) : base(objectId) {}
        private static string _bridgeClassName = "evsarix.bridge.membership.RemoveFriendsCommandBridge";

        public   List<string> getFriendIds()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getFriendIds___String", new object[] { GetObjectId() });
            // A new list is deserialized on every call, so changing the returned list has no
            // effect on the native command's friend ids.
            return JsonHelper.Deserialize<List<string>>(json);
        }

        public   void validate()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", new object[] { GetObjectId() });
            BridgeResult<object> result = JsonHelper.DeserializeBridgeResult<object>(json);
            if (result.Kind == BridgeResult<object>.Type.Exception)
            {
                // A failed validation surfaces only as this throw of the exception decoded from
                // the result, never as a return value.
                throw result.Exception;
            }
        }

        public   void execute()
        {
            JniHelper.CallStatic(_bridgeClassName, "execute___Void", new object[] { GetObjectId() });
        }

        public   RemoveFriendsCommand setCallback(IRemoveFriendsCallback callback)
        {
            // Every call registers the callback again; what the native command keeps is the
            // returned id, not the object.
            int callbackId = CallbackCenter.RegisterInlineCallback<IRemoveFriendsCallback>(callback);
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___RemoveFriendsCommand_RemoveFriendsCallback", new object[] { GetObjectId(), callbackId });
            return JsonHelper.Deserialize<RemoveFriendsCommand>(json);
        }

        public   IRemoveFriendsCallback getCallback()
        {
            int callbackId = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___RemoveFriendsCallback", new object[] { GetObjectId() });
            // The id comes back as a plain int, with no JSON step, and is resolved through
            // CallbackCenter to the registered managed object.
            return CallbackCenter.GetInlineCallback<IRemoveFriendsCallback>(callbackId);
        }

        public   RemoveFriendsCommand setInvokeAllCallbacks(bool invokeAllCallbacks)
        {
            // The bool is passed unconverted, and isInvokeAllCallbacks below reads it back from
            // the native command rather than from a managed field.
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setInvokeAllCallbacks___RemoveFriendsCommand_boolean", new object[] { GetObjectId(), invokeAllCallbacks });
            return JsonHelper.Deserialize<RemoveFriendsCommand>(json);
        }

        public   bool isInvokeAllCallbacks()
        {
            return JniHelper.CallStatic<bool>(_bridgeClassName, "isInvokeAllCallbacks___boolean", new object[] { GetObjectId() });
        }

        public   RemoveFriendsCommand setCallbackContext(CallbackContext callbackContext)
        {
            string contextJson = JsonHelper.Serialize(callbackContext);
            // Serializing the context before the call is required because the bridge takes it as a
            // JSON string, like every other structured value here.
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___RemoveFriendsCommand_CallbackContext", new object[] { GetObjectId(), contextJson });
            return JsonHelper.Deserialize<RemoveFriendsCommand>(json);
        }

        public   CallbackContext getCallbackContext()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", new object[] { GetObjectId() });
            return JsonHelper.Deserialize<CallbackContext>(json);
        }
    }
}
