/*
 * Wraps a delegate as an ICreateMemberCallback, and onCreateMember forwards its member, context
 * and exception to it unchanged.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class ICreateMemberCallbackDelegates : ICallback, ICreateMemberCallback
	{
		
		public delegate void onCreateMemberDelegate(Member member, CallbackContext callbackContext, EvsarixException exception); 
		private onCreateMemberDelegate m_onCreateMemberDelegate;
 

		
		public ICreateMemberCallbackDelegates(onCreateMemberDelegate _onCreateMemberDelegate)
		{
			m_onCreateMemberDelegate = _onCreateMemberDelegate;
		}
 
	   
		public void onCreateMember(Member member, CallbackContext callbackContext, EvsarixException exception)
        {
            // When constructed with null, onCreateMember does nothing and raises no error.
            if (m_onCreateMemberDelegate != null)
				m_onCreateMemberDelegate(member, callbackContext, exception);
        }
 
		
	}	 
}
