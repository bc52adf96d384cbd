/*
 * Adapts a delegate to ISendFriendRequestAcknowledgmentCallback. The constructor stores the
 * delegate, and the interface method passes the acknowledgment, the outbox acknowledgment, the
 * callback context and the exception straight through.
 */
using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Messaging
{
    public class ISendFriendRequestAcknowledgmentCallbackDelegates: ICallback , ISendFriendRequestAcknowledgmentCallback
    {
        private onSendFriendRequestAcknowledgmentDelegate m_onSendFriendRequestAcknowledgmentDelegate;
    
        public ISendFriendRequestAcknowledgmentCallbackDelegates(onSendFriendRequestAcknowledgmentDelegate _onSendFriendRequestAcknowledgmentDelegate)
        {
            m_onSendFriendRequestAcknowledgmentDelegate = _onSendFriendRequestAcknowledgmentDelegate;
        }
    
        public delegate void onSendFriendRequestAcknowledgmentDelegate(FriendRequestAcknowledgment acknowledgment, FriendRequestAcknowledgment outboxAcknowledgment, CallbackContext callbackContext, EvsarixException exception); 
    
        public void onSendFriendRequestAcknowledgment(FriendRequestAcknowledgment acknowledgment, FriendRequestAcknowledgment outboxAcknowledgment, CallbackContext callbackContext, EvsarixException exception)
        {
            // A null delegate makes the callback do nothing, so a reported exception is neither
            // rethrown nor seen.
            if (m_onSendFriendRequestAcknowledgmentDelegate != null)
            {
                m_onSendFriendRequestAcknowledgmentDelegate(acknowledgment, outboxAcknowledgment, callbackContext, exception);
            }
        }
    
    }

}
