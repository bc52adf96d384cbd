/*
 * Adapts a delegate to IFindFriendRequestMessagesCallback. The stored delegate receives the found
 * messages, the callback context and the exception in the same order the interface method gets
 * them.
 */
using Evsarix;
using Evsarix.Bridge;
using System.Collections.Generic;

namespace Evsarix.Messaging
{
    public class IFindFriendRequestMessagesCallbackDelegates: ICallback , IFindFriendRequestMessagesCallback
    {
        private onFindFriendRequestMessageDelegate m_onFindFriendRequestMessageDelegate;
    
        public IFindFriendRequestMessagesCallbackDelegates(onFindFriendRequestMessageDelegate _onFindFriendRequestMessageDelegate)
        {
            m_onFindFriendRequestMessageDelegate = _onFindFriendRequestMessageDelegate;
        }
    
        public delegate void onFindFriendRequestMessageDelegate(List<FriendRequestMessage> messages, CallbackContext callbackContext, EvsarixException exception); 
    
        public void onFindFriendRequestMessage(List<FriendRequestMessage> messages, CallbackContext callbackContext, EvsarixException exception)
        {
            // A null delegate makes this method do nothing instead of throwing.
            if (m_onFindFriendRequestMessageDelegate != null)
            {
                m_onFindFriendRequestMessageDelegate(messages, callbackContext, exception);
            }
        }
    
    }

}
