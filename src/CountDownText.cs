/*
 * Base for labels that count down to a target time. SetCountDown stores the target, callback and
 * idle text, and Play subscribes TimeUpdate to the shared timer event. On each tick the label
 * either writes the remaining seconds or calls End, and subclasses supply only SetText. OnEnable
 * and OnDisable resubscribe and unsubscribe during a count, so a hidden label gets no ticks.
 */
using UnityEngine;
using System;
using CalviNor;

public abstract class CountDownText : MonoBehaviour {

	protected bool isCountingDown;
	protected DateTime target;
	protected MethodVoid callback;
	protected string idleMessage;
	protected string noInternetMessage;

	public bool IsCountingDown {
		get {
			return isCountingDown;
		}
	}

	protected virtual void OnEnable () {
		if (isCountingDown) {
			InGameTimer.TimeUpdateEvent += this.TimeUpdate;
		}
	}


	protected virtual void OnDisable () {
		if (isCountingDown) {
			InGameTimer.TimeUpdateEvent -= this.TimeUpdate;
		}
	}

	public virtual void Play () {
		isCountingDown = true;
		InGameTimer.TimeUpdateEvent += this.TimeUpdate;
	}

	public virtual void SetCountDown (DateTime target, MethodVoid callback, string idleMessage, string noInternetMessage) {
		this.noInternetMessage = noInternetMessage;
		SetCountDown (target, callback, idleMessage);
	}

	public virtual void SetCountDown (DateTime target, MethodVoid callback, string idleMessage) {
		this.target = target;
		this.callback = callback;
		this.idleMessage = idleMessage;
	}

	public virtual  void TimeUpdate () {
		// The remaining time is cut to whole seconds, so 90.7 s left is shown as 90 in the time
		// format.
		if(System.DateTime.Now > target){
			End ();
		}else{
			System.TimeSpan s = target - System.DateTime.Now;
			SetText(((int)s.TotalSeconds).ToTimeFormat());
		}
	}

	protected abstract void SetText (string message);


	/// <summary>
	/// End unsubscribes, shows the idle message and then calls the callback, so the callback sees
	/// the label already reset.
	/// </summary>
	public virtual void End () {
		isCountingDown = false;
		InGameTimer.TimeUpdateEvent -= this.TimeUpdate;
		SetText(idleMessage)	;
		if (callback != null) {
			callback.Invoke ();
		}
	}
}
