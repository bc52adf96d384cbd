// Stand-in for OSNotificationOpenedResult (OneSignal SDK): what an opened notification hands its handler.
public class OSNotificationOpenedResult
{
}
