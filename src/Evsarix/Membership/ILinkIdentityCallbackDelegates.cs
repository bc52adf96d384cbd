/*
 * Wraps a delegate as an ILinkIdentityCallback, and onLinkIdentity forwards its context and
 * exception to the delegate kept from construction.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class ILinkIdentityCallbackDelegates : ICallback, ILinkIdentityCallback
	{
		
		public delegate void onLinkIdentityDelegate(CallbackContext callbackContext, EvsarixException exception); 
		private onLinkIdentityDelegate m_onLinkIdentityDelegate;
 

		
		public ILinkIdentityCallbackDelegates(onLinkIdentityDelegate _onLinkIdentityDelegate)
		{
			m_onLinkIdentityDelegate = _onLinkIdentityDelegate;
		}
 
	   
		public void onLinkIdentity(CallbackContext callbackContext, EvsarixException exception)
        {
            // Skipped silently when no delegate was supplied.
            if (m_onLinkIdentityDelegate != null)
				m_onLinkIdentityDelegate(callbackContext, exception);
        }
 
		
	}	 
}
