/*
 * Adapts a delegate to ISendCommunityActivityAcknowledgmentCallback. The interface method forwards
 * its four arguments to the stored delegate in order: the acknowledgment, the outbox
 * acknowledgment, the callback context and the exception.
 */
using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Messaging
{
    public class ISendCommunityActivityAcknowledgmentCallbackDelegates: ICallback , ISendCommunityActivityAcknowledgmentCallback
    {
        private onSendCommunityActivityAcknowledgmentDelegate m_onSendCommunityActivityAcknowledgmentDelegate;
    
        public ISendCommunityActivityAcknowledgmentCallbackDelegates(onSendCommunityActivityAcknowledgmentDelegate _onSendCommunityActivityAcknowledgmentDelegate)
        {
            m_onSendCommunityActivityAcknowledgmentDelegate = _onSendCommunityActivityAcknowledgmentDelegate;
        }
    
        public delegate void onSendCommunityActivityAcknowledgmentDelegate(CommunityActivityAcknowledgment acknowledgment, CommunityActivityAcknowledgment outboxAcknowledgment, CallbackContext callbackContext, EvsarixException exception); 
    
        public void onSendCommunityActivityAcknowledgment(CommunityActivityAcknowledgment acknowledgment, CommunityActivityAcknowledgment outboxAcknowledgment, CallbackContext callbackContext, EvsarixException exception)
        {
            // A null delegate turns the callback into a no-op, so the send result, including any
            // exception argument, goes unseen.
            if (m_onSendCommunityActivityAcknowledgmentDelegate != null)
            {
                m_onSendCommunityActivityAcknowledgmentDelegate(acknowledgment, outboxAcknowledgment, callbackContext, exception);
            }
        }
    
    }

}
