/*
 * Wraps a delegate as an IFindInstalledAppsCallback, held in one field set by the constructor.
 * onFindInstalledApps forwards the IApp list, the FindInstalledAppsCommand named more, the context
 * and the exception to it unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // common delegates-based references
    public class IFindInstalledAppsCallbackDelegates : ICallback, IFindInstalledAppsCallback
	{
		
		public delegate void onFindInstalledAppsDelegate(System.Collections.Generic.List<IApp> apps, FindInstalledAppsCommand more, CallbackContext callbackContext, EvsarixException exception); 
		private onFindInstalledAppsDelegate m_onFindInstalledAppsDelegate;
 

		
		public IFindInstalledAppsCallbackDelegates(onFindInstalledAppsDelegate _onFindInstalledAppsDelegate)
		{
			m_onFindInstalledAppsDelegate = _onFindInstalledAppsDelegate;
		}
 
	   
		public void onFindInstalledApps(System.Collections.Generic.List<IApp> apps, FindInstalledAppsCommand more, CallbackContext callbackContext, EvsarixException exception)
        {
            // A null delegate means the results are dropped without any error.
            if (m_onFindInstalledAppsDelegate != null)
				m_onFindInstalledAppsDelegate(apps, more, callbackContext, exception);
        }
 
		
	}	 
}
