/*
 * Adapts a delegate to IReceiveFriendRequestAcknowledgmentCallback. The constructor keeps the
 * delegate, and each received FriendRequestAcknowledgment is passed to it as is.
 */
using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Messaging
{
    public class IReceiveFriendRequestAcknowledgmentCallbackDelegates: ICallback , IReceiveFriendRequestAcknowledgmentCallback
    {
        private onReceiveFriendRequestAcknowledgmentDelegate m_onReceiveFriendRequestAcknowledgmentDelegate;
    
        public IReceiveFriendRequestAcknowledgmentCallbackDelegates(onReceiveFriendRequestAcknowledgmentDelegate _onReceiveFriendRequestAcknowledgmentDelegate)
        {
            m_onReceiveFriendRequestAcknowledgmentDelegate = _onReceiveFriendRequestAcknowledgmentDelegate;
        }
    
        public delegate void onReceiveFriendRequestAcknowledgmentDelegate(FriendRequestAcknowledgment acknowledgment); 
    
        public void onReceiveFriendRequestAcknowledgment(FriendRequestAcknowledgment acknowledgment)
        {
            // With a null delegate, received acknowledgments are ignored rather than causing an
            // exception.
            if (m_onReceiveFriendRequestAcknowledgmentDelegate != null)
            {
                m_onReceiveFriendRequestAcknowledgmentDelegate(acknowledgment);
            }
        }
    
    }

}
