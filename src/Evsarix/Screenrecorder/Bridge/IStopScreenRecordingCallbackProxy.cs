/*
 * Delivers the stop-recording notification to the game. Invoke accepts only onStopRecording and
 * unboxes two ints and two strings by position. The handler then decodes the JSON context and
 * exception and hands both to CallbackCenter for the IStopScreenRecordingCallback registered under
 * that type and id.
 */
namespace Evsarix.Screenrecorder.Bridge
{
    using UnityEngine;
    using System;
    using Evsarix.Bridge;
    using Evsarix;
    using Evsarix.Bridge.Impl;
    

    public class IStopScreenRecordingCallbackProxy : CallbackProxy<IStopScreenRecordingCallback>
    {
        public IStopScreenRecordingCallbackProxy() : base(sNativeClassName) {}


        private static string sNativeClassName = "evsarix.bridge.screenrecorder.StopScreenRecordingCallbackProxy";


        /////////////////////////////////////////////////////////
        // Callback methods.

        /// <summary>
        /// Invokes the native callback proxy methods that is available on the Unity side.
        /// </summary>
        public override AndroidJavaObject Invoke(string methodName, object[] args)
        {
            // Any other name, including a case variant, falls through to the logging branch and
            // returns null like the rest.
            if (methodName.Equals("onStopRecording"))
            {                
                DebugUtil.Log("Invoking IStopScreenRecordingCallback.onStopRecording");
                try
                { onStopRecording((int)args[0], (int)args[1], (string)args[2], (string)args[3]); }
                catch (Exception ex) 
                { DebugUtil.Log("Invocation error", ex); } 
            }
            else
            {
                DebugUtil.Log("Invocation error, no such method:" + methodName);
            }
            return null;
        }

        private void onStopRecording(int callbackType, int callbackId, string callbackContext, string exception)
        {
            DebugUtil.Log("IStopScreenRecordingCallbackProxy.onStopRecording");
            try
            { 
                    // Both strings are decoded before dispatch, so a decoding failure is caught
                    // and logged here and the callback is never invoked for that call.
                    var _callbackContext = JsonHelper.Deserialize<CallbackContext>(callbackContext);
                    var _exception = JsonHelper.Deserialize<EvsarixException>(exception);
                CallbackCenter.InvokeCallback<IStopScreenRecordingCallback>(callbackType, callbackId, (instance) =>
                {
                    instance.onStopRecording(_callbackContext, _exception);
                }, false); 
            }
            catch(Exception ex) 
            { DebugUtil.LogException(ex); } 
        }
    }
}
