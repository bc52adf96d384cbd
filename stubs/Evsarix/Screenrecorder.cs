// Stand-in for the Evsarix screen recorder SDK's missing C# parts: the callback interfaces its commands and delegates name.
namespace Evsarix.Screenrecorder
{
    public interface IDiscardScreenRecordingPreviewCallback
    {
        void onDiscardPreview(CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IPreviewScreenRecordingCallback
    {
        void onShowPreview(CallbackContext callbackContext);

        void onDismissPreview(CallbackContext callbackContext);

        void onFailPreview(CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IStartScreenRecordingCallback
    {
        void onStartRecording(CallbackContext callbackContext, EvsarixException exception);

        void onInterruptRecording(bool isPreviewAvailable, CallbackContext callbackContext, EvsarixException exception);
    }

    public interface IStopScreenRecordingCallback
    {
        void onStopRecording(CallbackContext callbackContext, EvsarixException exception);
    }
}
