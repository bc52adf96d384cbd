/*
 * Presents a delegate as an IUnlinkIdentityCallback: onUnlinkIdentity passes its context and
 * exception straight to the delegate given to the constructor.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IUnlinkIdentityCallbackDelegates : ICallback, IUnlinkIdentityCallback
	{
		
		public delegate void onUnlinkIdentityDelegate(CallbackContext callbackContext, EvsarixException exception); 
		private onUnlinkIdentityDelegate m_onUnlinkIdentityDelegate;
 

		
		public IUnlinkIdentityCallbackDelegates(onUnlinkIdentityDelegate _onUnlinkIdentityDelegate)
		{
			m_onUnlinkIdentityDelegate = _onUnlinkIdentityDelegate;
		}
 
	   
		public void onUnlinkIdentity(CallbackContext callbackContext, EvsarixException exception)
        {
            // A null delegate turns this method into a no-op without error.
            if (m_onUnlinkIdentityDelegate != null)
				m_onUnlinkIdentityDelegate(callbackContext, exception);
        }
 
		
	}	 
}
