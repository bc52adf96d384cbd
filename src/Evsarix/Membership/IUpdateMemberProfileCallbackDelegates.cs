/*
 * Wraps a delegate as an IUpdateMemberProfileCallback. onUpdateMemberProfile forwards only the
 * context and exception, unchanged, to the delegate kept from construction.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IUpdateMemberProfileCallbackDelegates : ICallback, IUpdateMemberProfileCallback
	{
		
		public delegate void onUpdateMemberProfileDelegate(CallbackContext callbackContext, EvsarixException exception); 
		private onUpdateMemberProfileDelegate m_onUpdateMemberProfileDelegate;
 

		
		public IUpdateMemberProfileCallbackDelegates(onUpdateMemberProfileDelegate _onUpdateMemberProfileDelegate)
		{
			m_onUpdateMemberProfileDelegate = _onUpdateMemberProfileDelegate;
		}
 
	   
		public void onUpdateMemberProfile(CallbackContext callbackContext, EvsarixException exception)
        {
            // The null check makes an instance without a handler ignore every call instead of
            // throwing.
            if (m_onUpdateMemberProfileDelegate != null)
				m_onUpdateMemberProfileDelegate(callbackContext, exception);
        }
 
		
	}	 
}
