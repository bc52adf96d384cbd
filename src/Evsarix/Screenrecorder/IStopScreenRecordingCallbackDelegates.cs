/*
 * Wraps one delegate as an IStopScreenRecordingCallback. onStopRecording hands the callback
 * context and exception straight to that delegate, and does nothing if the constructor was given
 * null.
 */
using UnityEngine;
using Evsarix.Bridge;

namespace Evsarix.Screenrecorder
{
	public class IStopScreenRecordingCallbackDelegates: ICallback, IStopScreenRecordingCallback
	{
		public IStopScreenRecordingCallbackDelegates(IStopScreenRecordingCallbackDelegates.onStopRecordingDelegate _onStopRecordingDelegate)
		{
			m_onStopRecordingDelegate = _onStopRecordingDelegate;
		}
		/// <summary>
		/// <para>onStopRecording</para>
		/// </summary>
		public void onStopRecording(CallbackContext callbackContext, EvsarixException exception)
		{
			if (m_onStopRecordingDelegate != null)
			{
				m_onStopRecordingDelegate.Invoke(callbackContext, exception);
			}
		}


		/// <summary>
		/// This field is set only in the constructor, so the handler cannot be swapped later.
		/// </summary>
		private IStopScreenRecordingCallbackDelegates.onStopRecordingDelegate m_onStopRecordingDelegate;
		public delegate void onStopRecordingDelegate(CallbackContext callbackContext, EvsarixException exception);
	}
}
