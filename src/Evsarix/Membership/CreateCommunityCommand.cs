using System;
using System.Collections.Generic;

using Evsarix.Bridge;
using Evsarix.Unity;





namespace Evsarix.Membership
{
    /// <summary>
    /// Create Community command.
    /// </summary>
    [BridgeObjectInfo(NativeClass = "evsarix.android.membership.CreateCommunityCommand")]
    public class CreateCommunityCommand : BridgeObject
    {
        /// <summary>
        /// Instances are built by the bridge layer from an ObjectId, so the constructor stays
        /// protected and every call below addresses the native object by that id.
        /// </summary>
        protected CreateCommunityCommand(ObjectId objectId) : base(objectId) {}

        /// <summary>
        /// Every static call below is sent to this class, and the method strings must match the
        /// bridge's exported names exactly, suffix included.
        /// </summary>
        private static string _bridgeClassName = "evsarix.bridge.membership.CreateCommunityCommandBridge";


        /// <summary>
        /// Optional. To provide the details of the community to be created.
        /// </summary>
        public CommunityProfile getCommunityProfile() {
            // The native side returns JSON text, so the result here is a fresh deserialized value
            // and edits to it do not reach the command.
            string returnValue = JniHelper.CallStatic<string>(_bridgeClassName, "getCommunityProfile___CommunityProfile", GetObjectId());
            CommunityProfile returnValueDeserialized = JsonHelper.Deserialize<CommunityProfile>(returnValue);

            return returnValueDeserialized;
        }


        /// <summary>
        /// Optional. Return the value of all possible members to be added to the community.
        /// </summary>
        public List<Member> getMembers() {
            string returnValue = JniHelper.CallStatic<string>(_bridgeClassName, "getMembers___Member", GetObjectId());
            List<Member> returnValueDeserialized = JsonHelper.Deserialize<List<Member>>(returnValue);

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

            // Only the Exception kind is acted on; any other kind returns normally, so a
            // successful validate has no return value to check.
            if (returnValueDeserialized.Kind == BridgeResult<object>.Type.Exception) {
                throw returnValueDeserialized.Exception;
            }
        }


        /// <summary>
        /// To dispatch the Create Community to the server. 
        /// For async command only. 
        /// If a callback is not set, the command will NOT execute.
        /// </summary>
        public void execute() {
            // This call returns nothing, so a command without a callback gives no sign here that
            // it was skipped.
            JniHelper.CallStatic(_bridgeClassName, "execute___Void", GetObjectId());
        }


        /// <summary>
        /// Optional. Set the callback object to receive the various callback methods.
        /// This overrides the callback set in Membership.setCreateCommunityCallback(), for this call only.
        /// If this is set, only callback object set here will throw events. The callback set in setCreateCommunityCallback() will not be thrown the events. This can be changed with setInvokeAllCallback(true).
        /// </summary>
        public CreateCommunityCommand setCallback(ICreateCommunityCallback callback) {
            // The callback is registered with CallbackCenter first, so native code only ever holds
            // the integer handle, never the managed object.
            int callbackRawPtr = CallbackCenter.RegisterInlineCallback<ICreateCommunityCallback>(callback);
            string returnValue = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___CreateCommunityCommand_CreateCommunityCallback", GetObjectId(), callbackRawPtr);
            // The returned command is deserialized from the bridge reply, which lets calls be
            // chained on the result.
            CreateCommunityCommand returnValueDeserialized = JsonHelper.Deserialize<CreateCommunityCommand>(returnValue);

            return returnValueDeserialized;
        }


        /// <summary>
        /// Returns the callback object set. Throw exception if callback not set.
        /// </summary>
        public ICreateCommunityCallback getCallback() {
            // The bridge hands back the integer handle that setCallback registered, and
            // CallbackCenter maps it back to the managed object.
            int returnValuePtr = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___CreateCommunityCallback", GetObjectId());
            ICreateCommunityCallback returnValue = CallbackCenter.GetInlineCallback<ICreateCommunityCallback>(returnValuePtr);

            return returnValue;
        }


        /// <summary>
        /// Optional. Set to trigger events to all CreateCommunityCallback.
        /// Default to false. Only events to callback object set in this command will be triggered when executed.
        /// </summary>
        public CreateCommunityCommand setInvokeAllCallbacks(bool invokeAllCallbacks) {
            // The cast is an identity conversion; the value is passed to the bridge unchanged.
            bool newInvokeAllCallbacks = (bool) (invokeAllCallbacks);
            string returnValue = JniHelper.CallStatic<string>(_bridgeClassName, "setInvokeAllCallbacks___CreateCommunityCommand_boolean", GetObjectId(), newInvokeAllCallbacks);
            CreateCommunityCommand returnValueDeserialized = JsonHelper.Deserialize<CreateCommunityCommand>(returnValue);

            return returnValueDeserialized;
        }


        /// <summary>
        /// Returns the flag if all registered CreateCommunityCallback will triggered when this command is executed.
        /// </summary>
        public bool isInvokeAllCallbacks() {
            bool  returnValue = JniHelper.CallStatic<bool>(_bridgeClassName, "isInvokeAllCallbacks___boolean", GetObjectId());
            bool  returnValueDeserialized = (bool) (returnValue);

            return returnValueDeserialized;
        }


        /// <summary>
        /// Optional. Set some callback context. This parameter is returned back to client from the callback methods.
        /// </summary>
        public CreateCommunityCommand setCallbackContext(CallbackContext callbackContext) {
            // The context is sent as JSON, so only what JsonHelper serializes survives the trip
            // and comes back in callbacks.
            string newCallbackContext = JsonHelper.Serialize(callbackContext);
            string returnValue = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___CreateCommunityCommand_CallbackContext", GetObjectId(), newCallbackContext);
            CreateCommunityCommand returnValueDeserialized = JsonHelper.Deserialize<CreateCommunityCommand>(returnValue);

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
