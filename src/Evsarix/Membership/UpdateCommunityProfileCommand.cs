/*
 * Fronts a native command that updates a community's profile, with every method mapped to a static
 * bridge call via JniHelper keyed by the command's ObjectId. The community and the profile are
 * read through separate calls, each deserializing its own JSON reply, so two reads are two round
 * trips. validate decodes a BridgeResult and throws when it holds an exception; execute reads no
 * reply. setCallback registers the callback in CallbackCenter and passes only its id, and the
 * setters return the command deserialized from the bridge response.
 */
using System;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    [BridgeObjectInfo (NativeClass="evsarix.android.membership.UpdateCommunityProfileCommand")]
    public class UpdateCommunityProfileCommand : BridgeObject
    {
        /// <summary>
        /// Protected; the ObjectId given here is what GetObjectId supplies to every bridge call
        /// below.
        /// </summary>
        protected UpdateCommunityProfileCommand(ObjectId objectId) : base(objectId) {}
        private static string _bridgeClassName = "evsarix.bridge.membership.UpdateCommunityProfileCommandBridge";

        public   Community getCommunity()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getCommunity___Community", new object[] { GetObjectId() });
            // The community is deserialized fresh on each call, so changes to the returned object
            // do not reach the native command.
            return JsonHelper.Deserialize<Community>(json);
        }

        public   CommunityProfile getCommunityProfile()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getCommunityProfile___CommunityProfile", new object[] { GetObjectId() });
            // Read in a call separate from getCommunity, so it is not guaranteed to reflect the
            // same moment as that call's result.
            return JsonHelper.Deserialize<CommunityProfile>(json);
        }

        public   void validate()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", new object[] { GetObjectId() });
            BridgeResult<object> result = JsonHelper.DeserializeBridgeResult<object>(json);
            // Only an Exception kind result throws; other kinds let validate return without a
            // value.
            if (result.Kind == BridgeResult<object>.Type.Exception)
            {
                throw result.Exception;
            }
        }

        public   void execute()
        {
            // No result is decoded, so errors from this call are not raised as exceptions here;
            // run validate first to surface them.
            JniHelper.CallStatic(_bridgeClassName, "execute___Void", new object[] { GetObjectId() });
        }

        public   UpdateCommunityProfileCommand setCallback(IUpdateCommunityProfileCallback callback)
        {
            // The managed callback stays in CallbackCenter; the native command receives only the
            // int id registered for it.
            int callbackId = CallbackCenter.RegisterInlineCallback<IUpdateCommunityProfileCallback>(callback);
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___UpdateCommunityProfileCommand_UpdateCommunityProfileCallback", new object[] { GetObjectId(), callbackId });
            return JsonHelper.Deserialize<UpdateCommunityProfileCommand>(json);
        }

        public   IUpdateCommunityProfileCallback getCallback()
        {
            int callbackId = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___UpdateCommunityProfileCallback", new object[] { GetObjectId() });
            // Resolves the id the native command returns back to the registered managed callback.
            return CallbackCenter.GetInlineCallback<IUpdateCommunityProfileCallback>(callbackId);
        }

        public   UpdateCommunityProfileCommand setInvokeAllCallbacks(bool invokeAllCallbacks)
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setInvokeAllCallbacks___UpdateCommunityProfileCommand_boolean", new object[] { GetObjectId(), invokeAllCallbacks });
            // The bool is sent unconverted; isInvokeAllCallbacks reads it back from the native
            // side, not from a managed field.
            return JsonHelper.Deserialize<UpdateCommunityProfileCommand>(json);
        }

        public   bool isInvokeAllCallbacks()
        {
            return JniHelper.CallStatic<bool>(_bridgeClassName, "isInvokeAllCallbacks___boolean", new object[] { GetObjectId() });
        }

        public   UpdateCommunityProfileCommand setCallbackContext(CallbackContext callbackContext)
        {
            string contextJson = JsonHelper.Serialize(callbackContext);
            // Serialized first because the bridge accepts the context only as a JSON string;
            // getCallbackContext reverses this.
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___UpdateCommunityProfileCommand_CallbackContext", new object[] { GetObjectId(), contextJson });
            return JsonHelper.Deserialize<UpdateCommunityProfileCommand>(json);
        }

        public   CallbackContext getCallbackContext()
        {
            string json = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", new object[] { GetObjectId() });
            return JsonHelper.Deserialize<CallbackContext>(json);
        }
    }
}
