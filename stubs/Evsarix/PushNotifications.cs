// Stand-in for the Evsarix push notification service (namespace Evsarix.Pushnotification): registering the device
// answers, on a later frame, the registered callbacks with a registration id derived from the installation id.
using Evsarix.Analytics;
using Evsarix.Unity;

namespace Evsarix.Pushnotification
{
    public enum PushNotificationServiceProvider
    {
        Gcm
    }

    public static class PushNotifications
    {
        public static RegisterPushNotificationCommand registerDevice()
        {
            Dispatcher.Touch();
            return new RegisterPushNotificationCommand();
        }
    }

    public class RegisterPushNotificationCommand
    {
        internal RegisterPushNotificationCommand()
        {
        }

        public void execute()
        {
            Dispatcher.Post(() =>
            {
                string registrationId = "gcm:" + DeviceIdentifiers.getInstallationId().getId();
                foreach (IRegisterPushNotificationCallback c in Callbacks.Registered<IRegisterPushNotificationCallback>())
                {
                    c.onRegisterPushNotification(registrationId, PushNotificationServiceProvider.Gcm, null);
                }
            });
        }
    }

    public interface IRegisterPushNotificationCallback
    {
        void onRegisterPushNotification(string registrationId, PushNotificationServiceProvider provider, EvsarixException exception);
    }

    public class IRegisterPushNotificationCallbackDelegates : ICallback, IRegisterPushNotificationCallback
    {
        public delegate void onRegisterPushNotificationDelegate(string registrationId, PushNotificationServiceProvider provider, EvsarixException exception);

        readonly onRegisterPushNotificationDelegate m_onRegisterPushNotificationDelegate;

        public IRegisterPushNotificationCallbackDelegates(onRegisterPushNotificationDelegate _onRegisterPushNotificationDelegate)
        {
            m_onRegisterPushNotificationDelegate = _onRegisterPushNotificationDelegate;
        }

        public void onRegisterPushNotification(string registrationId, PushNotificationServiceProvider provider, EvsarixException exception)
        {
            if (m_onRegisterPushNotificationDelegate != null)
                m_onRegisterPushNotificationDelegate(registrationId, provider, exception);
        }
    }
}
