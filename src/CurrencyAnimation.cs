/*
 * Drives the on-screen feedback when a currency is earned: the target, animator and fade arrays
 * are indexed by the Currency enum value, so all three must follow the enum's order. FadeIn shows
 * an icon and keeps it up for holdingTime seconds while a coroutine counts the time down and then
 * fades it out. A repeated FadeIn during the countdown only refills the timer, so one coroutine
 * serves a whole burst of pickups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CalviNor;
using CalviNor.UIAnimation;

public class CurrencyAnimation : SceneInstance<CurrencyAnimation> {


	#region Common

	[SerializeField]
	protected ScalingAnimator[] currencyAnimators;
	[SerializeField]
	protected Transform[] targets;
	[SerializeField]
	protected UITweenFadeCrossAnimation[] transitions;
	[SerializeField]
	protected float holdingTime = 2f;
    protected Dictionary<Currency, float> iconHoldingTime = new Dictionary<Currency, float>();
    
    #endregion


    #region Override

    void Awake()
	{
		// Stores this component as the scene instance so other code can reach it through the base
		// type.
		instance = this;
	}

	#endregion


	#region New


	/// <summary>
	/// Gets the target for the specified currency type.
	/// </summary>
	/// <returns>The target.</returns>
	/// <param name="type">Type.</param>
	public Vector3 GetTarget(Currency type)
	{
		// The enum value is the array index, so a currency past the array length throws.
		return targets[(int)type].position;
	}


	/// <summary>
	/// Plays the animation
	/// </summary>
	public void Play(Currency type) {
		currencyAnimators[(int) type].Play();
	}

    /// <summary>
    /// Countdown step: the remaining time drops by this much after each wait, e.g. a holdingTime of
    /// 2 gives about ten 0.2 s waits before FadeOut.
    /// </summary>
    private float checkingTime = 0.2f;

	public void FadeIn(Currency type)
	{
        // PremiumCoin and BlueCoin get no fade; the call does nothing for them.
        if (type != Currency.PremiumCoin && type != Currency.BlueCoin)
        {
            int intType = (int)type;
            if (iconHoldingTime.ContainsKey(type) && iconHoldingTime[type] > 0)
            {
                iconHoldingTime[type] = holdingTime;
            }
            else
            {
                if (!transitions[intType].gameObject.activeSelf)
                {
                    transitions[intType].gameObject.SetActive(true);
                }
                transitions[intType].FadeIn();
                iconHoldingTime[type] = holdingTime;
                StartCoroutine(WaitingForCollect(type));
            }
        }
	}

    private IEnumerator WaitingForCollect(Currency type)
    {
        // Reads the shared dictionary on every pass, so a FadeIn that refills the entry during a
        // wait extends this same loop.
        while (iconHoldingTime[type] > 0)
        {
            yield return new WaitForSeconds(checkingTime);
            iconHoldingTime[type] -= checkingTime;
        }
        FadeOut(type);
    }


    public void FadeOut(Currency type)
	{
		transitions[(int)type].FadeOut();
    }

	#endregion
}
