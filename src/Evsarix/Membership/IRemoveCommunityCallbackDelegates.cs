/*
 * Makes a single delegate usable as an IRemoveCommunityCallback: the constructor stores it, and
 * onRemoveCommunity relays the context and exception unchanged.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IRemoveCommunityCallbackDelegates : ICallback, IRemoveCommunityCallback
	{
		
		public delegate void onRemoveCommunityDelegate(CallbackContext callbackContext, EvsarixException exception); 
		private onRemoveCommunityDelegate m_onRemoveCommunityDelegate;
 

		
		public IRemoveCommunityCallbackDelegates(onRemoveCommunityDelegate _onRemoveCommunityDelegate)
		{
			m_onRemoveCommunityDelegate = _onRemoveCommunityDelegate;
		}
 
	   
		public void onRemoveCommunity(CallbackContext callbackContext, EvsarixException exception)
        {
            // A null delegate leaves this method with no effect.
            if (m_onRemoveCommunityDelegate != null)
				m_onRemoveCommunityDelegate(callbackContext, exception);
        }
 
		
	}	 
}
