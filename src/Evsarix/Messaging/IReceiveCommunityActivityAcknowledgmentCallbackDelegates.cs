/*
 * Adapts a delegate to IReceiveCommunityActivityAcknowledgmentCallback, so a lambda can handle
 * each incoming acknowledgment. The constructor keeps the delegate, and the interface method
 * forwards the acknowledgment to it.
 */
using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Messaging
{
    public class IReceiveCommunityActivityAcknowledgmentCallbackDelegates: ICallback , IReceiveCommunityActivityAcknowledgmentCallback
    {
        private onReceiveCommunityActivityAcknowledgmentDelegate m_onReceiveCommunityActivityAcknowledgmentDelegate;
    
        public IReceiveCommunityActivityAcknowledgmentCallbackDelegates(onReceiveCommunityActivityAcknowledgmentDelegate _onReceiveCommunityActivityAcknowledgmentDelegate)
        {
            m_onReceiveCommunityActivityAcknowledgmentDelegate = _onReceiveCommunityActivityAcknowledgmentDelegate;
        }
    
        public delegate void onReceiveCommunityActivityAcknowledgmentDelegate(CommunityActivityAcknowledgment acknowledgment); 
    
        public void onReceiveCommunityActivityAcknowledgment(CommunityActivityAcknowledgment acknowledgment)
        {
            // When the constructor was given null, incoming acknowledgments are silently dropped.
            if (m_onReceiveCommunityActivityAcknowledgmentDelegate != null)
            {
                m_onReceiveCommunityActivityAcknowledgmentDelegate(acknowledgment);
            }
        }
    
    }

}
