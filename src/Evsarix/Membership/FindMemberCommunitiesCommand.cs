using System;

using Evsarix.Bridge;
using Evsarix.Unity;





namespace Evsarix.Membership
{
    /// <summary>
    /// Find Member Communities command.
    /// </summary>
    [BridgeObjectInfo(NativeClass = "evsarix.android.membership.FindMemberCommunitiesCommand")]
    public class FindMemberCommunitiesCommand : BridgeObject
    {
        /// <summary>
        /// Instances are built by the bridge layer from an ObjectId, so the constructor stays
        /// protected and every call below addresses the native object by that id.
        /// </summary>
        protected FindMemberCommunitiesCommand(ObjectId objectId) : base(objectId) {}

        /// <summary>
        /// Every static call below is sent to this class, and the method strings must match the
        /// bridge's exported names exactly, suffix included.
        /// </summary>
        private static string _bridgeClassName = "evsarix.bridge.membership.FindMemberCommunitiesCommandBridge";


        /// <summary>
        /// Required. Set the member for whom is search.
        /// </summary>
        public Member getMember() {
            // The native side returns JSON text, so the result here is a fresh deserialized value
            // and edits to it do not reach the command.
            string returnValue = JniHelper.CallStatic<string>(_bridgeClassName, "getMember___Member", GetObjectId());
            Member returnValueDeserialized = JsonHelper.Deserialize<Member>(returnValue);

            return returnValueDeserialized;
        }


        /// <summary>
        /// Valdiations are performed here. 
        /// All Field validations (e.g. misisng, maxlength, etc) ar eperformed here. 
        /// Refer to Object Details of the fields for more information. 
        /// If a validation fails, resect to error with EvsarixException with attributes like Domain, Code, Message, etc.Domain will be “Validation”.
        /// </summary>
        public void validate() {
            // Validation runs on the native side and comes back as a serialized BridgeResult
            // rather than as a thrown Java exception.
            string returnValue = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", GetObjectId());
            BridgeResult<object> returnValueDeserialized = JsonHelper.DeserializeBridgeResult<object>(returnValue);

            // Only the Exception kind is acted on; any other kind returns normally.
            if (returnValueDeserialized.Kind == BridgeResult<object>.Type.Exception) {
                throw returnValueDeserialized.Exception;
            }
        }


        /// <summary>
        /// To dispatch the Find Member Communities to the server. For async command only. If a callback is not set, the command will NOT execute.
        /// </summary>
        public void execute() {
            // This call returns nothing, so a command without a callback gives no sign here that
            // it was skipped.
            JniHelper.CallStatic(_bridgeClassName, "execute___Void", GetObjectId());
        }


        /// <summary>
        /// Optional. Set the callback object to receive the various callback methods.
        /// This overrides the callback set in Membership.setFindMemberCommunitiesCallback(), for this call only. If this is set, only callback object set here will throw events. The callback set in setFindMemberCommunitiesCallback() will not be thrown the events. This can be changed with setInvokeAllCallback(true).
        /// </summary>
        public FindMemberCommunitiesCommand setCallback(IFindMemberCommunitiesCallback callback) {
            // The callback is registered with CallbackCenter first, so native code only ever holds
            // the integer handle, never the managed object.
            int callbackRawPtr = CallbackCenter.RegisterInlineCallback<IFindMemberCommunitiesCallback>(callback);
            string returnValue = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___FindMemberCommunitiesCommand_FindMemberCommunitiesCallback", GetObjectId(), callbackRawPtr);
            FindMemberCommunitiesCommand returnValueDeserialized = JsonHelper.Deserialize<FindMemberCommunitiesCommand>(returnValue);

            return returnValueDeserialized;
        }


        /// <summary>
        /// Returns the callback object set. Throw exception if callback not set.
        /// </summary>
        public IFindMemberCommunitiesCallback getCallback() {
            // The bridge hands back the integer handle that setCallback registered, and
            // CallbackCenter maps it back to the managed object.
            int returnValuePtr = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___FindMemberCommunitiesCallback", GetObjectId());
            IFindMemberCommunitiesCallback returnValue = CallbackCenter.GetInlineCallback<IFindMemberCommunitiesCallback>(returnValuePtr);

            return returnValue;
        }


        /// <summary>
        /// Optional. Set to trigger events to all FindMemberCommunitiesCallback. Default to false. Only events to callback object set in this command will be triggered when executed.
        /// </summary>
        public FindMemberCommunitiesCommand setInvokeAllCallbacks(bool invokeAllCallbacks) {
            // The cast is an identity conversion; the value is passed to the bridge unchanged.
            bool newInvokeAllCallbacks = (bool) (invokeAllCallbacks);
            string returnValue = JniHelper.CallStatic<string>(_bridgeClassName, "setInvokeAllCallbacks___FindMemberCommunitiesCommand_boolean", GetObjectId(), newInvokeAllCallbacks);
            FindMemberCommunitiesCommand returnValueDeserialized = JsonHelper.Deserialize<FindMemberCommunitiesCommand>(returnValue);

            return returnValueDeserialized;
        }


        /// <summary>
        /// Returns the flag if all registered FindMemberCommunitiesCallback will triggered when this command is executed.
        /// </summary>
        public bool isInvokeAllCallbacks() {
            bool  returnValue = JniHelper.CallStatic<bool>(_bridgeClassName, "isInvokeAllCallbacks___boolean", GetObjectId());
            bool  returnValueDeserialized = (bool) (returnValue);

            return returnValueDeserialized;
        }


        /// <summary>
        /// Optional. Set some callback context. This parameter is returned back to client from the callback methods.
        /// </summary>
        public FindMemberCommunitiesCommand setCallbackContext(CallbackContext callbackContext) {
            // The context is sent as JSON, so only what JsonHelper serializes survives the trip
            // and comes back in callbacks.
            string newCallbackContext = JsonHelper.Serialize(callbackContext);
            string returnValue = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___FindMemberCommunitiesCommand_CallbackContext", GetObjectId(), newCallbackContext);
            FindMemberCommunitiesCommand returnValueDeserialized = JsonHelper.Deserialize<FindMemberCommunitiesCommand>(returnValue);

            return returnValueDeserialized;
        }


        /// <summary>
        /// Returns the callback context.
        /// </summary>
        public CallbackContext getCallbackContext() {
            string returnValue = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", GetObjectId());
            CallbackContext returnValueDeserialized = JsonHelper.Deserialize<CallbackContext>(returnValue);

            return returnValueDeserialized;
        }
    }
}
