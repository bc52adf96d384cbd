/*
 * Controls a native command that unlinks an identity, addressed by its ObjectId on every bridge
 * call. The getters return JSON that is deserialized into Identity or CallbackContext, and
 * validate reports a failure by throwing the exception decoded from a BridgeResult. Callbacks are
 * registered in CallbackCenter and only their int ids go to the native side; getCallback maps an
 * id back to the managed object. The fluent setters return the object deserialized from the bridge
 * reply.
 */
using System;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    [BridgeObjectInfo (NativeClass="evsarix.android.membership.UnlinkIdentityCommand")]
    public class UnlinkIdentityCommand : BridgeObject
    {
        /// <summary>
        /// Protected constructor; the base type keeps the ObjectId that GetObjectId later supplies
        /// to every bridge call.
        /// </summary>
        protected UnlinkIdentityCommand(ObjectId objectId) : base(objectId) {}
        private static string _bridgeClassName = "evsarix.bridge.membership.UnlinkIdentityCommandBridge";

        public   Identity getIdentity()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getIdentity___Identity", new object[] { GetObjectId() });
            // Each call is a separate bridge round trip, so the Identity reflects the native
            // command's state at that moment, not a cached copy.
            return JsonHelper.Deserialize<Identity>(json);
        }

        public   void validate()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", new object[] { GetObjectId() });
            BridgeResult<object> result = JsonHelper.DeserializeBridgeResult<object>(json);
            // The reply is always decoded, but only the Exception kind throws; any other kind ends
            // validate silently.
            if (result.Kind == BridgeResult<object>.Type.Exception)
            {
                throw result.Exception;
            }
        }

        public   void execute()
        {
            // No value or error is decoded from the reply, so a caller who wants failures as
            // exceptions runs validate first.
            JniHelper.CallStatic(_bridgeClassName, "execute___Void", new object[] { GetObjectId() });
        }

        public   UnlinkIdentityCommand setCallback(IUnlinkIdentityCallback callback)
        {
            // The native side never sees the callback object itself, only the id CallbackCenter
            // returns for it.
            int callbackId = CallbackCenter.RegisterInlineCallback<IUnlinkIdentityCallback>(callback);
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___UnlinkIdentityCommand_UnlinkIdentityCallback", new object[] { GetObjectId(), callbackId });
            return JsonHelper.Deserialize<UnlinkIdentityCommand>(json);
        }

        public   IUnlinkIdentityCallback getCallback()
        {
            int callbackId = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___UnlinkIdentityCallback", new object[] { GetObjectId() });
            // Whatever CallbackCenter holds under the returned id is what callers get back.
            return CallbackCenter.GetInlineCallback<IUnlinkIdentityCallback>(callbackId);
        }

        public   UnlinkIdentityCommand setInvokeAllCallbacks(bool invokeAllCallbacks)
        {
            // The method string's suffix lists the return type and then the bool parameter type,
            // and must match the bridge method exactly.
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setInvokeAllCallbacks___UnlinkIdentityCommand_boolean", new object[] { GetObjectId(), invokeAllCallbacks });
            return JsonHelper.Deserialize<UnlinkIdentityCommand>(json);
        }

        public   bool isInvokeAllCallbacks()
        {
            return JniHelper.CallStatic<bool>(_bridgeClassName, "isInvokeAllCallbacks___boolean", new object[] { GetObjectId() });
        }

        public   UnlinkIdentityCommand setCallbackContext(CallbackContext callbackContext)
        {
            string contextJson = JsonHelper.Serialize(callbackContext);
            // The bridge takes the context only as a JSON string, so it is serialized first and
            // deserialized again on read.
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___UnlinkIdentityCommand_CallbackContext", new object[] { GetObjectId(), contextJson });
            return JsonHelper.Deserialize<UnlinkIdentityCommand>(json);
        }

        public   CallbackContext getCallbackContext()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", new object[] { GetObjectId() });
            return JsonHelper.Deserialize<CallbackContext>(json);
        }
    }
}
