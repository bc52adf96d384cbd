/*
 * Turns a delegate into an ICreateCommunityCallback: the constructor keeps the delegate, and
 * onCreateCommunity calls it with the same community, context and exception it received.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class ICreateCommunityCallbackDelegates : ICallback, ICreateCommunityCallback
	{
		
		public delegate void onCreateCommunityDelegate(Community community, CallbackContext callbackContext, EvsarixException exception); 
		private onCreateCommunityDelegate m_onCreateCommunityDelegate;
 

		
		public ICreateCommunityCallbackDelegates(onCreateCommunityDelegate _onCreateCommunityDelegate)
		{
			m_onCreateCommunityDelegate = _onCreateCommunityDelegate;
		}
 
	   
		public void onCreateCommunity(Community community, CallbackContext callbackContext, EvsarixException exception)
        {
            // If the delegate is unset, the call is simply skipped.
            if (m_onCreateCommunityDelegate != null)
				m_onCreateCommunityDelegate(community, callbackContext, exception);
        }
 
		
	}	 
}
