/*
 * Lets a caller handle preview events with three plain delegates instead of implementing
 * IPreviewScreenRecordingCallback. The constructor stores one delegate per event, and each
 * interface method forwards its arguments to the matching delegate, skipping it when it is null.
 * Only the failure event carries an EvsarixException; show and dismiss pass just the callback
 * context.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Screenrecorder
{
	public class IPreviewScreenRecordingCallbackDelegates: ICallback, IPreviewScreenRecordingCallback
	{
		/// <summary>
		/// The three delegates are positional, in show, dismiss, fail order. Passing null for any
		/// of them leaves that event unhandled.
		/// </summary>
		public IPreviewScreenRecordingCallbackDelegates(IPreviewScreenRecordingCallbackDelegates.onShowPreviewDelegate _onShowPreviewDelegate, IPreviewScreenRecordingCallbackDelegates.onDismissPreviewDelegate _onDismissPreviewDelegate, IPreviewScreenRecordingCallbackDelegates.onFailPreviewDelegate _onFailPreviewDelegate)
		{
			m_onShowPreviewDelegate = _onShowPreviewDelegate;
			m_onDismissPreviewDelegate = _onDismissPreviewDelegate;
			m_onFailPreviewDelegate = _onFailPreviewDelegate;
		}
		/// <summary>
		/// <para>onShowPreview</para>
		/// </summary>
		public void onShowPreview(CallbackContext callbackContext)
		{
			if (m_onShowPreviewDelegate != null)
			{
				m_onShowPreviewDelegate.Invoke(callbackContext);
			}
		}

		/// <summary>
		/// <para>onDismissPreview</para>
		/// </summary>
		public void onDismissPreview(CallbackContext callbackContext)
		{
			if (m_onDismissPreviewDelegate != null)
			{
				m_onDismissPreviewDelegate.Invoke(callbackContext);
			}
		}

		/// <summary>
		/// <para>onFailPreview</para>
		/// </summary>
		public void onFailPreview(CallbackContext callbackContext, EvsarixException exception)
		{
			// Unlike show and dismiss, the failure event also delivers the exception, passed on as
			// received.
			if (m_onFailPreviewDelegate != null)
			{
				m_onFailPreviewDelegate.Invoke(callbackContext, exception);
			}
		}


		private IPreviewScreenRecordingCallbackDelegates.onShowPreviewDelegate m_onShowPreviewDelegate;
		public delegate void onShowPreviewDelegate(CallbackContext callbackContext);

		private IPreviewScreenRecordingCallbackDelegates.onDismissPreviewDelegate m_onDismissPreviewDelegate;
		public delegate void onDismissPreviewDelegate(CallbackContext callbackContext);

		private IPreviewScreenRecordingCallbackDelegates.onFailPreviewDelegate m_onFailPreviewDelegate;
		public delegate void onFailPreviewDelegate(CallbackContext callbackContext, EvsarixException exception);
	}
}
