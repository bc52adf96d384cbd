/*
 * Base for UI elements that track one currency. While enabled, it subscribes to the
 * ActionController event that matches targetCurrency and calls the subclass's OnCurrencyChange on
 * each increase, and once on enable. The listening flag keeps subscribe and unsubscribe paired, so
 * a handler is never added twice. Currencies outside the switch get only the first refresh, with
 * no event hookup.
 */
using UnityEngine;
using CalviNor;

public abstract class CurrencyUpdater : MonoBehaviour {

	[SerializeField]
	protected Currency targetCurrency;
	protected bool listening = false;

	protected abstract void OnCurrencyChange (Currency currency);



	protected void OnEnable ()
	{
		if (!listening)
		{
			listening = true;
			switch(targetCurrency)
			{
			case Currency.Coin:
				ActionController.OnMainCurrencyIncreased += OnMainCurrencyIncreased;
				break;
			case Currency.Gem:
				ActionController.OnPremiumCurrencyIncreased += OnPremiumCurrencyIncreased;
				break;
			case Currency.Key:
				ActionController.OnRelicsIncreased += OnRelicsIncreased;
				break;
			case Currency.TournamentPoint:
				ActionController.OnTournamentPointsIncreased += OnTournamentPointsIncreased;
				break;
			}

			// Refreshes at once so the display is current before any event arrives.
			OnCurrencyChange (targetCurrency);
		}
	}
	protected void OnDisable ()
	{
		if (listening)
		{
			// Unsubscribes by targetCurrency, so it must still hold the value used when
			// subscribing.
			listening = false;

			switch(targetCurrency)
			{
			case Currency.Coin:
				ActionController.OnMainCurrencyIncreased -= OnMainCurrencyIncreased;
				break;
			case Currency.Gem:
				ActionController.OnPremiumCurrencyIncreased -= OnPremiumCurrencyIncreased;
				break;
			case Currency.Key:
				ActionController.OnRelicsIncreased -= OnRelicsIncreased;
				break;
			case Currency.TournamentPoint:
				ActionController.OnTournamentPointsIncreased -= OnTournamentPointsIncreased;
				break;
			}
		}
	}

	public void SetTarget(Currency currency)
	{
		if(targetCurrency != currency && listening)
		{
			OnDisable();
			targetCurrency = currency;
			OnEnable();
		}
		targetCurrency = currency;
		// Always refreshes the display for the currency now set.
		OnCurrencyChange (targetCurrency);
	}

	/// <summary>
	/// The event's amount is ignored; subclasses read the total again themselves.
	/// </summary>
	protected void OnMainCurrencyIncreased (double n)
	{
		OnCurrencyChange (Currency.Coin);
	}
	protected void OnTournamentPointsIncreased (long n)
	{
		OnCurrencyChange (Currency.TournamentPoint);
	}
	protected void OnPremiumCurrencyIncreased (long n)
	{
		OnCurrencyChange (Currency.Gem);
	}
	protected void OnRelicsIncreased (long n)
	{
		OnCurrencyChange (Currency.Key);
	}
}
