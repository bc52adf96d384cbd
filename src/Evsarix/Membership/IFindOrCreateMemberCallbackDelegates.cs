/*
 * Provides the IFindOrCreateMemberCallback that FindOrCreateMemberCommand.setCallback takes,
 * backed by one delegate. onFindOrCreateMember passes the member, the isCreated flag, the context
 * and the exception to it.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IFindOrCreateMemberCallbackDelegates : ICallback, IFindOrCreateMemberCallback
	{
		
		public delegate void onFindOrCreateMemberDelegate(Member member, bool isCreated, CallbackContext callbackContext, EvsarixException exception); 
		private onFindOrCreateMemberDelegate m_onFindOrCreateMemberDelegate;
 

		
		public IFindOrCreateMemberCallbackDelegates(onFindOrCreateMemberDelegate _onFindOrCreateMemberDelegate)
		{
			m_onFindOrCreateMemberDelegate = _onFindOrCreateMemberDelegate;
		}
 
	   
		public void onFindOrCreateMember(Member member, bool isCreated, CallbackContext callbackContext, EvsarixException exception)
        {
            // A null delegate makes the notification a silent no-op.
            if (m_onFindOrCreateMemberDelegate != null)
				m_onFindOrCreateMemberDelegate(member, isCreated, callbackContext, exception);
        }
 
		
	}	 
}
