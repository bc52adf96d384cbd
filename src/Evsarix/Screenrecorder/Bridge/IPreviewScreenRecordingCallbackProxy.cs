/*
 * Receives preview notifications by method name, unpacks their positional arguments and decodes
 * the JSON context and, for a failure, the JSON exception. It then hands them to CallbackCenter so
 * the IPreviewScreenRecordingCallback registered under that callback type and id receives them.
 * Invoke chooses the handler, and each private handler decodes and dispatches. Argument casting is
 * guarded in Invoke and decoding or dispatch is guarded in the handler, so a bad call is only
 * logged and never thrown back to the caller.
 */
namespace Evsarix.Screenrecorder.Bridge
{
    using UnityEngine;
    using System;
    using Evsarix.Bridge;
    using Evsarix;
    using Evsarix.Bridge.Impl;
    

    public class IPreviewScreenRecordingCallbackProxy : CallbackProxy<IPreviewScreenRecordingCallback>
    {
        public IPreviewScreenRecordingCallbackProxy() : base(sNativeClassName) {}


        /// <summary>
        /// Static initializers run before any instance constructor, so this name is already set
        /// when the constructor passes it to the base class.
        /// </summary>
        private static string sNativeClassName = "evsarix.bridge.screenrecorder.PreviewScreenRecordingCallbackProxy";


        /////////////////////////////////////////////////////////
        // Callback methods.

        /// <summary>
        /// Invokes the native callback proxy methods that is available on the Unity side.
        /// </summary>
        public override AndroidJavaObject Invoke(string methodName, object[] args)
        {
            // Names are matched exactly and case-sensitively. Each branch unboxes args by
            // position, so a missing element or a value of another type throws inside its try and
            // is only logged.
            if (methodName.Equals("onShowPreview"))
            {                
                DebugUtil.Log("Invoking IPreviewScreenRecordingCallback.onShowPreview");
                try
                { onShowPreview((int)args[0], (int)args[1], (string)args[2]); }
                catch (Exception ex) 
                { DebugUtil.Log("Invocation error", ex); } 
            }
            else if (methodName.Equals("onDismissPreview"))
            {                
                DebugUtil.Log("Invoking IPreviewScreenRecordingCallback.onDismissPreview");
                try
                { onDismissPreview((int)args[0], (int)args[1], (string)args[2]); }
                catch (Exception ex) 
                { DebugUtil.Log("Invocation error", ex); } 
            }
            else if (methodName.Equals("onFailPreview"))
            {                
                DebugUtil.Log("Invoking IPreviewScreenRecordingCallback.onFailPreview");
                try
                { onFailPreview((int)args[0], (int)args[1], (string)args[2], (string)args[3]); }
                catch (Exception ex) 
                { DebugUtil.Log("Invocation error", ex); } 
            }
            else
            {
                DebugUtil.Log("Invocation error, no such method:" + methodName);
            }
            // Always returns null, whether or not the name matched and whether the call succeeded
            // or failed.
            return null;
        }

        private void onShowPreview(int callbackType, int callbackId, string callbackContext)
        {
            DebugUtil.Log("IPreviewScreenRecordingCallbackProxy.onShowPreview");
            try
            { 
                    // Decoding happens before dispatch, so the lambda captures finished values. A
                    // malformed JSON string is caught by this method's own handler and never
                    // reaches the callback.
                    var _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
                CallbackCenter.InvokeCallback<IPreviewScreenRecordingCallback>(callbackType, callbackId, (instance) =>
                {
                    instance.onShowPreview(_callbackContext);
                }, false); 
            }
            catch(Exception ex) 
            { DebugUtil.LogException(ex); } 
        }
        private void onDismissPreview(int callbackType, int callbackId, string callbackContext)
        {
            DebugUtil.Log("IPreviewScreenRecordingCallbackProxy.onDismissPreview");
            try
            { 
                    var _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
                CallbackCenter.InvokeCallback<IPreviewScreenRecordingCallback>(callbackType, callbackId, (instance) =>
                {
                    instance.onDismissPreview(_callbackContext);
                }, false); 
            }
            catch(Exception ex) 
            { DebugUtil.LogException(ex); } 
        }
        /// <summary>
        /// Unlike show and dismiss, a failure carries a fourth argument, the JSON-encoded
        /// exception. It is decoded beside the context and passed second.
        /// </summary>
        private void onFailPreview(int callbackType, int callbackId, string callbackContext, string exception)
        {
            DebugUtil.Log("IPreviewScreenRecordingCallbackProxy.onFailPreview");
            try
            { 
                    var _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
                    var _exception = JsonHelper.Deserialize<EvsarixException>(exception);
                CallbackCenter.InvokeCallback<IPreviewScreenRecordingCallback>(callbackType, callbackId, (instance) =>
                {
                    instance.onFailPreview(_callbackContext, _exception);
                }, false); 
            }
            catch(Exception ex) 
            { DebugUtil.LogException(ex); } 
        }
    }
}
