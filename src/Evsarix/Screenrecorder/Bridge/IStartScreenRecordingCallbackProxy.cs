/*
 * Routes start-recording notifications to the game. Invoke matches the method name, casts the
 * positional arguments and calls a private handler. The handler decodes the JSON context and
 * exception and asks CallbackCenter to deliver them to the IStartScreenRecordingCallback
 * registered under the given type and id. Both notifications share the same two-level guard:
 * casting errors are caught in Invoke, and decoding or dispatch errors in the handler, so nothing
 * propagates to the caller.
 */
namespace Evsarix.Screenrecorder.Bridge
{
    using UnityEngine;
    using System;
    using Evsarix.Bridge;
    using Evsarix;
    using Evsarix.Bridge.Impl;
    

    public class IStartScreenRecordingCallbackProxy : CallbackProxy<IStartScreenRecordingCallback>
    {
        public IStartScreenRecordingCallbackProxy() : base(sNativeClassName) {}


        private static string sNativeClassName = "evsarix.bridge.screenrecorder.StartScreenRecordingCallbackProxy";


        /////////////////////////////////////////////////////////
        // Callback methods.

        /// <summary>
        /// Invokes the native callback proxy methods that is available on the Unity side.
        /// </summary>
        public override AndroidJavaObject Invoke(string methodName, object[] args)
        {
            if (methodName.Equals("onStartRecording"))
            {                
                DebugUtil.Log("Invoking IStartScreenRecordingCallback.onStartRecording");
                try
                { onStartRecording((int)args[0], (int)args[1], (string)args[2], (string)args[3]); }
                catch (Exception ex) 
                { DebugUtil.Log("Invocation error", ex); } 
            }
            else if (methodName.Equals("onInterruptRecording"))
            {                
                DebugUtil.Log("Invoking IStartScreenRecordingCallback.onInterruptRecording");
                // onInterruptRecording takes five arguments, with the bool at index 2 ahead of the
                // two strings. A boxed value that is not a bool fails the unbox and is only
                // logged.
                try
                { onInterruptRecording((int)args[0], (int)args[1], (bool)args[2], (string)args[3], (string)args[4]); }
                catch (Exception ex) 
                { DebugUtil.Log("Invocation error", ex); } 
            }
            else
            {
                DebugUtil.Log("Invocation error, no such method:" + methodName);
            }
            return null;
        }

        private void onStartRecording(int callbackType, int callbackId, string callbackContext, string exception)
        {
            DebugUtil.Log("IStartScreenRecordingCallbackProxy.onStartRecording");
            try
            { 
                    // Decoding precedes dispatch, so a malformed string throws here and is logged
                    // by LogException instead of reaching the callback.
                    var _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
                    var _exception = JsonHelper.Deserialize<EvsarixException>(exception);
                CallbackCenter.InvokeCallback<IStartScreenRecordingCallback>(callbackType, callbackId, (instance) =>
                {
                    instance.onStartRecording(_callbackContext, _exception);
                }, false); 
            }
            catch(Exception ex) 
            { DebugUtil.LogException(ex); } 
        }
        /// <summary>
        /// The flag needs no decoding. It is copied into a local so the lambda captures it
        /// alongside the two decoded objects, and it is passed first, matching the callback's
        /// parameter order.
        /// </summary>
        private void onInterruptRecording(int callbackType, int callbackId, bool isPreviewAvailable, string callbackContext, string exception)
        {
            DebugUtil.Log("IStartScreenRecordingCallbackProxy.onInterruptRecording");
            try
            {                 
                var _isPreviewAvailable = isPreviewAvailable;
                    var _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
                    var _exception = JsonHelper.Deserialize<EvsarixException>(exception);
                CallbackCenter.InvokeCallback<IStartScreenRecordingCallback>(callbackType, callbackId, (instance) =>
                {
                    instance.onInterruptRecording(_isPreviewAvailable, _callbackContext, _exception);
                }, false); 
            }
            catch(Exception ex) 
            { DebugUtil.LogException(ex); } 
        }
    }
}
