/*
 * Presents one delegate as an IFindFriendsCallback. onFindFriends relays the friend member list,
 * the FindFriendsCommand named more, the context and the exception to it exactly as received.
 */
using UnityEngine;
using System.Collections.Generic;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IFindFriendsCallbackDelegates : ICallback, IFindFriendsCallback
	{
		
		public delegate void onFindFriendsDelegate(System.Collections.Generic.List<Member> friendMembers, FindFriendsCommand more, CallbackContext callbackContext, EvsarixException exception); 
		private onFindFriendsDelegate m_onFindFriendsDelegate;
 

		
		public IFindFriendsCallbackDelegates(onFindFriendsDelegate _onFindFriendsDelegate)
		{
			m_onFindFriendsDelegate = _onFindFriendsDelegate;
		}
 
	   
		public void onFindFriends(System.Collections.Generic.List<Member> friendMembers, FindFriendsCommand more, CallbackContext callbackContext, EvsarixException exception)
        {
            // Skipped when the stored delegate is null, so such a callback ignores its results.
            if (m_onFindFriendsDelegate != null)
				m_onFindFriendsDelegate(friendMembers, more, callbackContext, exception);
        }
 
		
	}	 
}
