/*
 * Adapts a delegate to ISendFriendRequestMessageCallback. The interface method forwards the
 * message, the outbox message, the callback context and the exception unchanged to the delegate
 * stored by the constructor.
 */
using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Messaging
{
    public class ISendFriendRequestMessageCallbackDelegates: ICallback , ISendFriendRequestMessageCallback
    {
        private onSendFriendRequestMessageDelegate m_onSendFriendRequestMessageDelegate;
    
        public ISendFriendRequestMessageCallbackDelegates(onSendFriendRequestMessageDelegate _onSendFriendRequestMessageDelegate)
        {
            m_onSendFriendRequestMessageDelegate = _onSendFriendRequestMessageDelegate;
        }
    
        public delegate void onSendFriendRequestMessageDelegate(FriendRequestMessage message, FriendRequestMessage outboxMessage, CallbackContext callbackContext, EvsarixException exception); 
    
        public void onSendFriendRequestMessage(FriendRequestMessage message, FriendRequestMessage outboxMessage, CallbackContext callbackContext, EvsarixException exception)
        {
            // With a null delegate the call is skipped without error.
            if (m_onSendFriendRequestMessageDelegate != null)
            {
                m_onSendFriendRequestMessageDelegate(message, outboxMessage, callbackContext, exception);
            }
        }
    
    }

}
