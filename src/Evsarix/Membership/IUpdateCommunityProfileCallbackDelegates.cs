/*
 * Adapts one delegate to IUpdateCommunityProfileCallback: the constructor stores it, and
 * onUpdateCommunityProfile hands the community, context and exception to it in the same order.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IUpdateCommunityProfileCallbackDelegates : ICallback, IUpdateCommunityProfileCallback
	{
		
		public delegate void onUpdateCommunityProfileDelegate(Community community, CallbackContext callbackContext, EvsarixException exception); 
		private onUpdateCommunityProfileDelegate m_onUpdateCommunityProfileDelegate;
 

		
		public IUpdateCommunityProfileCallbackDelegates(onUpdateCommunityProfileDelegate _onUpdateCommunityProfileDelegate)
		{
			m_onUpdateCommunityProfileDelegate = _onUpdateCommunityProfileDelegate;
		}
 
	   
		public void onUpdateCommunityProfile(Community community, CallbackContext callbackContext, EvsarixException exception)
        {
            // If constructed with null, the callback discards the community and any exception
            // silently.
            if (m_onUpdateCommunityProfileDelegate != null)
				m_onUpdateCommunityProfileDelegate(community, callbackContext, exception);
        }
 
		
	}	 
}
