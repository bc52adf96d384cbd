/*
 * Adapts a delegate to IReceiveCommunityActivityMessageCallback. The constructor stores the
 * delegate, and onReceiveCommunityActivityMessage hands it each message unchanged.
 */
using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Messaging
{
    public class IReceiveCommunityActivityMessageCallbackDelegates: ICallback , IReceiveCommunityActivityMessageCallback
    {
        private onReceiveCommunityActivityMessageDelegate m_onReceiveCommunityActivityMessageDelegate;
    
        public IReceiveCommunityActivityMessageCallbackDelegates(onReceiveCommunityActivityMessageDelegate _onReceiveCommunityActivityMessageDelegate)
        {
            m_onReceiveCommunityActivityMessageDelegate = _onReceiveCommunityActivityMessageDelegate;
        }
    
        public delegate void onReceiveCommunityActivityMessageDelegate(CommunityActivityMessage message); 
    
        public void onReceiveCommunityActivityMessage(CommunityActivityMessage message)
        {
            // The null check lets a null delegate be passed to the constructor without failures
            // later.
            if (m_onReceiveCommunityActivityMessageDelegate != null)
            {
                m_onReceiveCommunityActivityMessageDelegate(message);
            }
        }
    
    }

}
