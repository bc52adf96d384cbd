/*
 * Adapts a delegate to ILeaveCommunityCallback. onLeaveCommunity carries only a context and an
 * exception, and passes both to the delegate stored by the constructor.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class ILeaveCommunityCallbackDelegates : ICallback, ILeaveCommunityCallback
	{
		
		public delegate void onLeaveCommunityDelegate(CallbackContext callbackContext, EvsarixException exception); 
		private onLeaveCommunityDelegate m_onLeaveCommunityDelegate;
 

		
		public ILeaveCommunityCallbackDelegates(onLeaveCommunityDelegate _onLeaveCommunityDelegate)
		{
			m_onLeaveCommunityDelegate = _onLeaveCommunityDelegate;
		}
 
	   
		public void onLeaveCommunity(CallbackContext callbackContext, EvsarixException exception)
        {
            // When the delegate is null, the call returns without doing anything.
            if (m_onLeaveCommunityDelegate != null)
				m_onLeaveCommunityDelegate(callbackContext, exception);
        }
 
		
	}	 
}
