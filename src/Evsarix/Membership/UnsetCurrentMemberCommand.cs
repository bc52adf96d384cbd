/*
 * Wraps a native command that clears the current member; unlike the other commands here it carries
 * no payload getter, only execute, callback, context and validate methods. Each call passes the
 * command's ObjectId to a static method on the bridge class through JniHelper. The callback uses
 * IChangeCurrentMemberCallback, shared with SetCurrentMemberCommand, and is passed to the native
 * side as an id registered in CallbackCenter. Replies come back as JSON and are deserialized, or
 * rethrown by validate when they carry an exception.
 */
using System;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    [BridgeObjectInfo (NativeClass="evsarix.android.membership.UnsetCurrentMemberCommand")]
    public class UnsetCurrentMemberCommand : BridgeObject
    {
        /// <summary>
        /// Protected, so instances come from the bridge and not from new in caller code.
        /// </summary>
        protected UnsetCurrentMemberCommand(ObjectId objectId) : base(objectId) {}
        private static string _bridgeClassName = "evsarix.bridge.membership.UnsetCurrentMemberCommandBridge";

        public   void execute()
        {
            // Nothing in the reply is inspected, so failures do not become exceptions here.
            JniHelper.CallStatic(_bridgeClassName, "execute___Void", new object[] { GetObjectId() });
        }

        public   UnsetCurrentMemberCommand setCallback(IChangeCurrentMemberCallback callback)
        {
            // Registration comes before the bridge call so the id is already resolvable when the
            // native command stores it.
            int callbackId = CallbackCenter.RegisterInlineCallback<IChangeCurrentMemberCallback>(callback);
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___UnsetCurrentMemberCommand_ChangeCurrentMemberCallback", new object[] { GetObjectId(), callbackId });
            return JsonHelper.Deserialize<UnsetCurrentMemberCommand>(json);
        }

        public   IChangeCurrentMemberCallback getCallback()
        {
            int callbackId = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___ChangeCurrentMemberCallback", new object[] { GetObjectId() });
            // Maps the int id held by the native command back to the managed callback through
            // CallbackCenter.
            return CallbackCenter.GetInlineCallback<IChangeCurrentMemberCallback>(callbackId);
        }

        public   UnsetCurrentMemberCommand setInvokeAllCallbacks(bool invokeAllCallbacks)
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setInvokeAllCallbacks___UnsetCurrentMemberCommand_boolean", new object[] { GetObjectId(), invokeAllCallbacks });
            // Returns the command deserialized from the bridge reply, not this.
            return JsonHelper.Deserialize<UnsetCurrentMemberCommand>(json);
        }

        public   bool isInvokeAllCallbacks()
        {
            return JniHelper.CallStatic<bool>(_bridgeClassName, "isInvokeAllCallbacks___boolean", new object[] { GetObjectId() });
        }

        public   UnsetCurrentMemberCommand setCallbackContext(CallbackContext callbackContext)
        {
            string contextJson = JsonHelper.Serialize(callbackContext);
            // The context is serialized to JSON because the bridge method takes a string.
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___UnsetCurrentMemberCommand_CallbackContext", new object[] { GetObjectId(), contextJson });
            return JsonHelper.Deserialize<UnsetCurrentMemberCommand>(json);
        }

        public   CallbackContext getCallbackContext()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", new object[] { GetObjectId() });
            return JsonHelper.Deserialize<CallbackContext>(json);
        }

        public   void validate()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", new object[] { GetObjectId() });
            // Any non-Exception result kind lets validate return normally; an Exception kind is
            // rethrown as decoded.
            BridgeResult<object> result = JsonHelper.DeserializeBridgeResult<object>(json);
            if (result.Kind == BridgeResult<object>.Type.Exception)
            {
                throw result.Exception;
            }
        }
    }
}
