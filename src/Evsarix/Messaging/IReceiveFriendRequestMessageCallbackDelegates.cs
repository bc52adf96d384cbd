/*
 * Adapts a delegate to IReceiveFriendRequestMessageCallback, forwarding each received
 * FriendRequestMessage to the delegate stored by the constructor.
 */
using Evsarix;
using Evsarix.Bridge;

namespace Evsarix.Messaging
{
    public class IReceiveFriendRequestMessageCallbackDelegates: ICallback , IReceiveFriendRequestMessageCallback
    {
        private onReceiveFriendRequestMessageDelegate m_onReceiveFriendRequestMessageDelegate;
    
        public IReceiveFriendRequestMessageCallbackDelegates(onReceiveFriendRequestMessageDelegate _onReceiveFriendRequestMessageDelegate)
        {
            m_onReceiveFriendRequestMessageDelegate = _onReceiveFriendRequestMessageDelegate;
        }
    
        public delegate void onReceiveFriendRequestMessageDelegate(FriendRequestMessage message); 
    
        public void onReceiveFriendRequestMessage(FriendRequestMessage message)
        {
            // If no delegate was given, each message is dropped without error.
            if (m_onReceiveFriendRequestMessageDelegate != null)
            {
                m_onReceiveFriendRequestMessageDelegate(message);
            }
        }
    
    }

}
