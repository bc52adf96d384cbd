/*
 * Adapts a single delegate to IDiscardScreenRecordingPreviewCallback. The constructor stores the
 * delegate, and onDiscardPreview forwards the callback context and exception to it unchanged.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Screenrecorder
{
	public class IDiscardScreenRecordingPreviewCallbackDelegates: ICallback, IDiscardScreenRecordingPreviewCallback
	{
		public IDiscardScreenRecordingPreviewCallbackDelegates(IDiscardScreenRecordingPreviewCallbackDelegates.onDiscardPreviewDelegate _onDiscardPreviewDelegate)
		{
			m_onDiscardPreviewDelegate = _onDiscardPreviewDelegate;
		}
		/// <summary>
		/// <para>onDiscardPreview</para>
		/// </summary>
		public void onDiscardPreview(CallbackContext callbackContext, EvsarixException exception)
		{
			// A null delegate is allowed. The event is then dropped without error instead of
			// causing a NullReferenceException.
			if (m_onDiscardPreviewDelegate != null)
			{
				m_onDiscardPreviewDelegate.Invoke(callbackContext, exception);
			}
		}


		private IDiscardScreenRecordingPreviewCallbackDelegates.onDiscardPreviewDelegate m_onDiscardPreviewDelegate;
		public delegate void onDiscardPreviewDelegate(CallbackContext callbackContext, EvsarixException exception);
	}
}
