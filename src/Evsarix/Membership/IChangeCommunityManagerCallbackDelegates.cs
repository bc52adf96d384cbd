/*
 * Lets a single delegate stand in for IChangeCommunityManagerCallback: the constructor stores it,
 * and onChangeCommunityManager passes the community, context and exception through to it in the
 * same order.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IChangeCommunityManagerCallbackDelegates : ICallback, IChangeCommunityManagerCallback
	{
		
		/// <summary>
		/// The signature mirrors the interface method exactly, so no argument needs converting.
		/// </summary>
		public delegate void onChangeCommunityManagerDelegate(Community community, CallbackContext callbackContext, EvsarixException exception); 
		private onChangeCommunityManagerDelegate m_onChangeCommunityManagerDelegate;
 

		
		public IChangeCommunityManagerCallbackDelegates(onChangeCommunityManagerDelegate _onChangeCommunityManagerDelegate)
		{
			m_onChangeCommunityManagerDelegate = _onChangeCommunityManagerDelegate;
		}
 
	   
		public void onChangeCommunityManager(Community community, CallbackContext callbackContext, EvsarixException exception)
        {
            // With no delegate supplied, the notification is dropped without error.
            if (m_onChangeCommunityManagerDelegate != null)
				m_onChangeCommunityManagerDelegate(community, callbackContext, exception);
        }
 
		
	}	 
}
