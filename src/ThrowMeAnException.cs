/*
 * Starts crash reporting in Awake and throws an unhandled exception whenever CrashForMe is called,
 * for example from a button.
 */
using UnityEngine;
using UnityEngine.CrashLog;
using System;

public class ThrowMeAnException : MonoBehaviour {

	void Awake()
	{
		CrashReporting.Init ("YOUR_CRASH_REPORTING_APP_ID", string.Empty, string.Empty);
	}

	public void CrashForMe()
	{
		throw new Exception ("Button press exception");
	}
}
