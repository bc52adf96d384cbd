/*
 * Adapts a delegate to IFindMemberCommunitiesCallback so results can be handled by a lambda.
 * onFindMemberCommunities passes the community list, the FindMemberCommunitiesCommand named more,
 * the context and the exception to the delegate stored at construction.
 */
using UnityEngine;
using System.Collections.Generic;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IFindMemberCommunitiesCallbackDelegates : ICallback, IFindMemberCommunitiesCallback
	{
		
		public delegate void onFindMemberCommunitiesDelegate(System.Collections.Generic.List<Community> communities, FindMemberCommunitiesCommand more, CallbackContext callbackContext, EvsarixException exception); 
		private onFindMemberCommunitiesDelegate m_onFindMemberCommunitiesDelegate;
 

		
		public IFindMemberCommunitiesCallbackDelegates(onFindMemberCommunitiesDelegate _onFindMemberCommunitiesDelegate)
		{
			m_onFindMemberCommunitiesDelegate = _onFindMemberCommunitiesDelegate;
		}
 
	   
		public void onFindMemberCommunities(System.Collections.Generic.List<Community> communities, FindMemberCommunitiesCommand more, CallbackContext callbackContext, EvsarixException exception)
        {
            // The null check lets the class be built without a handler, in which case calls here
            // do nothing.
            if (m_onFindMemberCommunitiesDelegate != null)
				m_onFindMemberCommunitiesDelegate(communities, more, callbackContext, exception);
        }
 
		
	}	 
}
