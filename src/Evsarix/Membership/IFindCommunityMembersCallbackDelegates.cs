/*
 * Lets a delegate serve as an IFindCommunityMembersCallback: the constructor stores it, and
 * onFindCommunityMembers passes the member list, the FindCommunityMembersCommand named more, the
 * context and the exception through in that order.
 */
using UnityEngine;
using System.Collections.Generic;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IFindCommunityMembersCallbackDelegates : ICallback, IFindCommunityMembersCallback
	{
		
		public delegate void onFindCommunityMembersDelegate(System.Collections.Generic.List<Member> members, FindCommunityMembersCommand more, CallbackContext callbackContext, EvsarixException exception); 
		private onFindCommunityMembersDelegate m_onFindCommunityMembersDelegate;
 

		
		public IFindCommunityMembersCallbackDelegates(onFindCommunityMembersDelegate _onFindCommunityMembersDelegate)
		{
			m_onFindCommunityMembersDelegate = _onFindCommunityMembersDelegate;
		}
 
	   
		public void onFindCommunityMembers(System.Collections.Generic.List<Member> members, FindCommunityMembersCommand more, CallbackContext callbackContext, EvsarixException exception)
        {
            // If no delegate was given, results delivered here are discarded silently.
            if (m_onFindCommunityMembersDelegate != null)
				m_onFindCommunityMembersDelegate(members, more, callbackContext, exception);
        }
 
		
	}	 
}
