/*
 * Adapts one delegate to IAddCommunityMembersCallback, so a caller can pass a method or lambda
 * instead of implementing the interface. onAddCommunityMembers forwards its context and exception
 * unchanged to the delegate stored by the constructor.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IAddCommunityMembersCallbackDelegates : ICallback, IAddCommunityMembersCallback
	{
		
		public delegate void onAddCommunityMembersDelegate(CallbackContext callbackContext, EvsarixException exception); 
		private onAddCommunityMembersDelegate m_onAddCommunityMembersDelegate;
 

		
		public IAddCommunityMembersCallbackDelegates(onAddCommunityMembersDelegate _onAddCommunityMembersDelegate)
		{
			m_onAddCommunityMembersDelegate = _onAddCommunityMembersDelegate;
		}
 
	   
		public void onAddCommunityMembers(CallbackContext callbackContext, EvsarixException exception)
        {
            // A null delegate makes the callback a silent no-op.
            if (m_onAddCommunityMembersDelegate != null)
				m_onAddCommunityMembersDelegate(callbackContext, exception);
        }
 
		
	}	 
}
