/*
 * Adapts a delegate to IFindCommunitiesCallback. onFindCommunities hands the community list, the
 * FindCommunitiesCommand named more, the context and the exception straight to the delegate given
 * at construction, without inspecting them.
 */
using UnityEngine;
using System.Collections.Generic;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IFindCommunitiesCallbackDelegates : ICallback, IFindCommunitiesCallback
	{
		
		public delegate void onFindCommunitiesDelegate(System.Collections.Generic.List<Community> communities, FindCommunitiesCommand more, CallbackContext callbackContext, EvsarixException exception); 
		private onFindCommunitiesDelegate m_onFindCommunitiesDelegate;
 

		
		public IFindCommunitiesCallbackDelegates(onFindCommunitiesDelegate _onFindCommunitiesDelegate)
		{
			m_onFindCommunitiesDelegate = _onFindCommunitiesDelegate;
		}
 
	   
		public void onFindCommunities(System.Collections.Generic.List<Community> communities, FindCommunitiesCommand more, CallbackContext callbackContext, EvsarixException exception)
        {
            // A null delegate turns the callback into a no-op rather than throwing.
            if (m_onFindCommunitiesDelegate != null)
				m_onFindCommunitiesDelegate(communities, more, callbackContext, exception);
        }
 
		
	}	 
}
