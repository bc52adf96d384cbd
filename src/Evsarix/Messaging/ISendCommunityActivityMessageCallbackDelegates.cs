/*
 * Adapts a delegate to ISendCommunityActivityMessageCallback. The stored delegate receives the
 * message, the outbox message, the callback context and the exception exactly as the interface
 * method gets them.
 */
using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Messaging
{
    public class ISendCommunityActivityMessageCallbackDelegates: ICallback , ISendCommunityActivityMessageCallback
    {
        private onSendCommunityActivityMessageDelegate m_onSendCommunityActivityMessageDelegate;
    
        public ISendCommunityActivityMessageCallbackDelegates(onSendCommunityActivityMessageDelegate _onSendCommunityActivityMessageDelegate)
        {
            m_onSendCommunityActivityMessageDelegate = _onSendCommunityActivityMessageDelegate;
        }
    
        public delegate void onSendCommunityActivityMessageDelegate(CommunityActivityMessage message, CommunityActivityMessage outboxMessage, CallbackContext callbackContext, EvsarixException exception); 
    
        public void onSendCommunityActivityMessage(CommunityActivityMessage message, CommunityActivityMessage outboxMessage, CallbackContext callbackContext, EvsarixException exception)
        {
            // If the constructor received null, the call is skipped and the exception argument is
            // not surfaced.
            if (m_onSendCommunityActivityMessageDelegate != null)
            {
                m_onSendCommunityActivityMessageDelegate(message, outboxMessage, callbackContext, exception);
            }
        }
    
    }

}
