/*
 * Drives a native command that sets the current member. Each method is a static call on the bridge
 * class via JniHelper, with this command's ObjectId as the first argument. getMember and
 * getCallbackContext deserialize JSON replies, and validate turns an Exception kind BridgeResult
 * into a thrown exception. The callback type is IChangeCurrentMemberCallback, the same interface
 * UnsetCurrentMemberCommand takes, so one implementation can receive results from both commands.
 * setCallback registers the managed object with CallbackCenter and passes only its id across.
 */
using System;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    [BridgeObjectInfo (NativeClass="evsarix.android.membership.SetCurrentMemberCommand")]
    public class SetCurrentMemberCommand : BridgeObject
    {
        /// <summary>
        /// Protected, so instances are produced through the bridge rather than by new in caller
        /// code.
        /// </summary>
        protected SetCurrentMemberCommand(ObjectId objectId) : base(objectId) {}
        private static string _bridgeClassName = "evsarix.bridge.membership.SetCurrentMemberCommandBridge";

        public   Member getMember()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getMember___Member", new object[] { GetObjectId() });
            // The member is rebuilt from JSON on each call, so the returned object is detached
            // from the native command.
            return JsonHelper.Deserialize<Member>(json);
        }

        public   void validate()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", new object[] { GetObjectId() });
            BridgeResult<object> result = JsonHelper.DeserializeBridgeResult<object>(json);
            // Only an Exception kind result throws; any other kind returns normally and discards
            // the payload.
            if (result.Kind == BridgeResult<object>.Type.Exception)
            {
                throw result.Exception;
            }
        }

        public   void execute()
        {
            // Fire and forget from the managed side: no reply is read, so errors here are not
            // turned into exceptions the way validate's are.
            JniHelper.CallStatic(_bridgeClassName, "execute___Void", new object[] { GetObjectId() });
        }

        public   SetCurrentMemberCommand setCallback(IChangeCurrentMemberCallback callback)
        {
            // Registering first gives the bridge an id that CallbackCenter can later resolve; the
            // method string tells the bridge the parameter is a ChangeCurrentMemberCallback.
            int callbackId = CallbackCenter.RegisterInlineCallback<IChangeCurrentMemberCallback>(callback);
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___SetCurrentMemberCommand_ChangeCurrentMemberCallback", new object[] { GetObjectId(), callbackId });
            return JsonHelper.Deserialize<SetCurrentMemberCommand>(json);
        }

        public   IChangeCurrentMemberCallback getCallback()
        {
            int callbackId = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___ChangeCurrentMemberCallback", new object[] { GetObjectId() });
            // Resolves the stored id back to the managed callback; with the shared callback
            // interface, the same object may also be registered by UnsetCurrentMemberCommand.
            return CallbackCenter.GetInlineCallback<IChangeCurrentMemberCallback>(callbackId);
        }

        public   SetCurrentMemberCommand setInvokeAllCallbacks(bool invokeAllCallbacks)
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setInvokeAllCallbacks___SetCurrentMemberCommand_boolean", new object[] { GetObjectId(), invokeAllCallbacks });
            // The result is the command deserialized from the bridge reply, not this instance.
            return JsonHelper.Deserialize<SetCurrentMemberCommand>(json);
        }

        public   bool isInvokeAllCallbacks()
        {
            return JniHelper.CallStatic<bool>(_bridgeClassName, "isInvokeAllCallbacks___boolean", new object[] { GetObjectId() });
        }

        public   SetCurrentMemberCommand setCallbackContext(CallbackContext callbackContext)
        {
            string contextJson = JsonHelper.Serialize(callbackContext);
            // The context travels as serialized JSON and is read back by getCallbackContext
            // through the reverse deserialization.
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___SetCurrentMemberCommand_CallbackContext", new object[] { GetObjectId(), contextJson });
            return JsonHelper.Deserialize<SetCurrentMemberCommand>(json);
        }

        public   CallbackContext getCallbackContext()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", new object[] { GetObjectId() });
            return JsonHelper.Deserialize<CallbackContext>(json);
        }
    }
}
