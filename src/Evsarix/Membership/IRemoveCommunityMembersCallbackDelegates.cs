/*
 * Adapts a delegate to IRemoveCommunityMembersCallback, so a lambda can handle the outcome.
 * onRemoveCommunityMembers passes its context and exception to the delegate saved by the
 * constructor.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IRemoveCommunityMembersCallbackDelegates : ICallback, IRemoveCommunityMembersCallback
	{
		
		public delegate void onRemoveCommunityMembersDelegate(CallbackContext callbackContext, EvsarixException exception); 
		private onRemoveCommunityMembersDelegate m_onRemoveCommunityMembersDelegate;
 

		
		public IRemoveCommunityMembersCallbackDelegates(onRemoveCommunityMembersDelegate _onRemoveCommunityMembersDelegate)
		{
			m_onRemoveCommunityMembersDelegate = _onRemoveCommunityMembersDelegate;
		}
 
	   
		public void onRemoveCommunityMembers(CallbackContext callbackContext, EvsarixException exception)
        {
            // If the constructor received null, the notification is ignored rather than raising an
            // error.
            if (m_onRemoveCommunityMembersDelegate != null)
				m_onRemoveCommunityMembersDelegate(callbackContext, exception);
        }
 
		
	}	 
}
