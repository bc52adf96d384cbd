/*
 * Lets a delegate act as the IFindMembersCallback that FindMembersCommand.setCallback accepts.
 * onFindMembers forwards the member list, the FindMembersCommand named more, the context and the
 * exception to it unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IFindMembersCallbackDelegates : ICallback, IFindMembersCallback
	{
		
		public delegate void onFindMembersDelegate(System.Collections.Generic.List<Member> members, FindMembersCommand more, CallbackContext callbackContext, EvsarixException exception); 
		private onFindMembersDelegate m_onFindMembersDelegate;
 

		
		public IFindMembersCallbackDelegates(onFindMembersDelegate _onFindMembersDelegate)
		{
			m_onFindMembersDelegate = _onFindMembersDelegate;
		}
 
	   
		public void onFindMembers(System.Collections.Generic.List<Member> members, FindMembersCommand more, CallbackContext callbackContext, EvsarixException exception)
        {
            // Nothing is called when the delegate is null.
            if (m_onFindMembersDelegate != null)
				m_onFindMembersDelegate(members, more, callbackContext, exception);
        }
 
		
	}	 
}
