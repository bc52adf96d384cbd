/*
 * Forwards the two recording events of IStartScreenRecordingCallback to delegates given at
 * construction. onStartRecording passes the callback context and an exception, and
 * onInterruptRecording also passes a flag saying whether a preview is available. A delegate left
 * null turns its event into a no-op.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Screenrecorder
{
	public class IStartScreenRecordingCallbackDelegates: ICallback, IStartScreenRecordingCallback
	{
		/// <summary>
		/// Order matters: the start delegate comes first and the interrupt delegate second. Their
		/// signatures differ, so swapping them fails to compile.
		/// </summary>
		public IStartScreenRecordingCallbackDelegates(IStartScreenRecordingCallbackDelegates.onStartRecordingDelegate _onStartRecordingDelegate, IStartScreenRecordingCallbackDelegates.onInterruptRecordingDelegate _onInterruptRecordingDelegate)
		{
			m_onStartRecordingDelegate = _onStartRecordingDelegate;
			m_onInterruptRecordingDelegate = _onInterruptRecordingDelegate;
		}
		/// <summary>
		/// <para>onStartRecording</para>
		/// </summary>
		public void onStartRecording(CallbackContext callbackContext, EvsarixException exception)
		{
			if (m_onStartRecordingDelegate != null)
			{
				m_onStartRecordingDelegate.Invoke(callbackContext, exception);
			}
		}

		/// <summary>
		/// <para>onInterruptRecording</para>
		/// </summary>
		public void onInterruptRecording(bool isPreviewAvailable, CallbackContext callbackContext, EvsarixException exception)
		{
			// isPreviewAvailable is passed through first, ahead of the context and exception,
			// matching the delegate's parameter order.
			if (m_onInterruptRecordingDelegate != null)
			{
				m_onInterruptRecordingDelegate.Invoke(isPreviewAvailable, callbackContext, exception);
			}
		}


		private IStartScreenRecordingCallbackDelegates.onStartRecordingDelegate m_onStartRecordingDelegate;
		public delegate void onStartRecordingDelegate(CallbackContext callbackContext, EvsarixException exception);

		private IStartScreenRecordingCallbackDelegates.onInterruptRecordingDelegate m_onInterruptRecordingDelegate;
		public delegate void onInterruptRecordingDelegate(bool isPreviewAvailable, CallbackContext callbackContext, EvsarixException exception);
	}
}
