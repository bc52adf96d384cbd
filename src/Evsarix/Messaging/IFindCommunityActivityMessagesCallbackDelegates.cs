/*
 * Adapts a single delegate to IFindCommunityActivityMessagesCallback, so a method or lambda can
 * serve where that interface is expected. The constructor stores the delegate, and
 * onFindCommunityActivityMessages hands it the messages, callback context and exception unchanged.
 */
using Evsarix;
using Evsarix.Bridge;
using System.Collections.Generic;

namespace Evsarix.Messaging
{
    public class IFindCommunityActivityMessagesCallbackDelegates: ICallback , IFindCommunityActivityMessagesCallback
    {
        private onFindCommunityActivityMessagesDelegate m_onFindCommunityActivityMessagesDelegate;
    
        public IFindCommunityActivityMessagesCallbackDelegates(onFindCommunityActivityMessagesDelegate _onFindCommunityActivityMessagesDelegate)
        {
            m_onFindCommunityActivityMessagesDelegate = _onFindCommunityActivityMessagesDelegate;
        }
    
        public delegate void onFindCommunityActivityMessagesDelegate(List<CommunityActivityMessage> messages, CallbackContext callbackContext, EvsarixException exception); 
    
        public void onFindCommunityActivityMessages(List<CommunityActivityMessage> messages, CallbackContext callbackContext, EvsarixException exception)
        {
            // A null delegate is allowed; the call is then skipped, so the object acts as a
            // callback that does nothing.
            if (m_onFindCommunityActivityMessagesDelegate != null)
            {
                m_onFindCommunityActivityMessagesDelegate(messages, callbackContext, exception);
            }
        }
    
    }

}
