// Stand-in for OneSignal (push notification SDK): the init builder accepts its handler; no notification ever opens.
using System;

public class OneSignal
{
    public static Builder StartInit(string appID)
    {
        return new Builder();
    }

    public class Builder
    {
        public Builder HandleNotificationOpened(Action<OSNotificationOpenedResult> handler)
        {
            return this;
        }

        public void EndInit()
        {
        }
    }
}
