/*
 * Wraps a native command that updates a member profile; the profile is read back as JSON through a
 * static bridge call keyed by the command's ObjectId. The other methods follow the same pattern.
 * validate rethrows an exception decoded from a BridgeResult, execute ignores the reply, and
 * callbacks are passed as ids registered with CallbackCenter and mapped back by getCallback. The
 * setters return the command deserialized from the bridge reply, and nothing here forces any order
 * between them, validate and execute.
 */
using System;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    [BridgeObjectInfo (NativeClass="evsarix.android.membership.UpdateMemberProfileCommand")]
    public class UpdateMemberProfileCommand : BridgeObject
    {
        /// <summary>
        /// Protected, so callers obtain instances through the bridge rather than constructing them.
        /// </summary>
        protected UpdateMemberProfileCommand(ObjectId objectId) : base(objectId) {}
        private static string _bridgeClassName = "evsarix.bridge.membership.UpdateMemberProfileCommandBridge";

        public   MemberProfile getMemberProfile()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getMemberProfile___MemberProfile", new object[] { GetObjectId() });
            // Each call returns a newly deserialized MemberProfile; changing it does not alter the
            // native command.
            return JsonHelper.Deserialize<MemberProfile>(json);
        }

        public   void validate()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", new object[] { GetObjectId() });
            BridgeResult<object> result = JsonHelper.DeserializeBridgeResult<object>(json);
            // The JSON reply is always parsed; only an Exception kind result is rethrown, and any
            // other kind returns normally.
            if (result.Kind == BridgeResult<object>.Type.Exception)
            {
                throw result.Exception;
            }
        }

        public   void execute()
        {
            // The reply is not read, so a failed execution does not throw here.
            JniHelper.CallStatic(_bridgeClassName, "execute___Void", new object[] { GetObjectId() });
        }

        public   UpdateMemberProfileCommand setCallback(IUpdateMemberProfileCallback callback)
        {
            // Registering before the bridge call makes the id resolvable by the time the native
            // side can use it.
            int callbackId = CallbackCenter.RegisterInlineCallback<IUpdateMemberProfileCallback>(callback);
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___UpdateMemberProfileCommand_UpdateMemberProfileCallback", new object[] { GetObjectId(), callbackId });
            return JsonHelper.Deserialize<UpdateMemberProfileCommand>(json);
        }

        public   IUpdateMemberProfileCallback getCallback()
        {
            int callbackId = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___UpdateMemberProfileCallback", new object[] { GetObjectId() });
            // getCallback returns whatever CallbackCenter currently maps to the int id the bridge
            // reports.
            return CallbackCenter.GetInlineCallback<IUpdateMemberProfileCallback>(callbackId);
        }

        public   UpdateMemberProfileCommand setInvokeAllCallbacks(bool invokeAllCallbacks)
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setInvokeAllCallbacks___UpdateMemberProfileCommand_boolean", new object[] { GetObjectId(), invokeAllCallbacks });
            // The returned command is deserialized from the reply, so chained calls act on that
            // object, not necessarily on this one.
            return JsonHelper.Deserialize<UpdateMemberProfileCommand>(json);
        }

        public   bool isInvokeAllCallbacks()
        {
            return JniHelper.CallStatic<bool>(_bridgeClassName, "isInvokeAllCallbacks___boolean", new object[] { GetObjectId() });
        }

        public   UpdateMemberProfileCommand setCallbackContext(CallbackContext callbackContext)
        {
            string contextJson = JsonHelper.Serialize(callbackContext);
            // The context crosses the bridge as JSON and is deserialized again by
            // getCallbackContext.
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___UpdateMemberProfileCommand_CallbackContext", new object[] { GetObjectId(), contextJson });
            return JsonHelper.Deserialize<UpdateMemberProfileCommand>(json);
        }

        public   CallbackContext getCallbackContext()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", new object[] { GetObjectId() });
            return JsonHelper.Deserialize<CallbackContext>(json);
        }
    }
}
