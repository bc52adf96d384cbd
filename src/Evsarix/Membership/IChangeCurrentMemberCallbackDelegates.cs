/*
 * Bridges IChangeCurrentMemberCallback to a delegate held in one field, which the constructor
 * sets. onChangeCurrentMember relays the member, context and exception to it unchanged.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IChangeCurrentMemberCallbackDelegates : ICallback, IChangeCurrentMemberCallback
	{
		
		public delegate void onChangeCurrentMemberDelegate(Member member, CallbackContext callbackContext, EvsarixException exception); 
		private onChangeCurrentMemberDelegate m_onChangeCurrentMemberDelegate;
 

		
		public IChangeCurrentMemberCallbackDelegates(onChangeCurrentMemberDelegate _onChangeCurrentMemberDelegate)
		{
			m_onChangeCurrentMemberDelegate = _onChangeCurrentMemberDelegate;
		}
 
	   
		public void onChangeCurrentMember(Member member, CallbackContext callbackContext, EvsarixException exception)
        {
            // Because a null delegate is skipped, an instance built with null ignores every
            // notification.
            if (m_onChangeCurrentMemberDelegate != null)
				m_onChangeCurrentMemberDelegate(member, callbackContext, exception);
        }
 
		
	}	 
}
