/*
 * Lets one delegate serve as an IRemoveFriendsCallback, and onRemoveFriends forwards the context
 * and exception to it exactly as received.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IRemoveFriendsCallbackDelegates : ICallback, IRemoveFriendsCallback
	{
		
		public delegate void onRemoveFriendsDelegate(CallbackContext callbackContext, EvsarixException exception); 
		private onRemoveFriendsDelegate m_onRemoveFriendsDelegate;
 

		
		public IRemoveFriendsCallbackDelegates(onRemoveFriendsDelegate _onRemoveFriendsDelegate)
		{
			m_onRemoveFriendsDelegate = _onRemoveFriendsDelegate;
		}
 
	   
		public void onRemoveFriends(CallbackContext callbackContext, EvsarixException exception)
        {
            // Does nothing when the stored delegate is null.
            if (m_onRemoveFriendsDelegate != null)
				m_onRemoveFriendsDelegate(callbackContext, exception);
        }
 
		
	}	 
}
