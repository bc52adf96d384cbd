/*
 * Base for components that react to currency changes. SetTarget stores a price and then selects a
 * currency, and each change to that currency tells the subclass whether the balance covers the
 * price.
 */
using UnityEngine;

using PriceFormat = System.Int64;

public abstract class PriceChecker : CurrencyUpdater
{
	[SerializeField]
	protected PriceFormat price;

	protected abstract void EnoughCurrencyCheck(bool enough);

	public void SetTarget(Currency currency, PriceFormat price)
	{
		this.price = price;

		SetTarget(currency);
	}

	#region CurrencyUpdater
	protected override void OnCurrencyChange(Currency currency)
	{
		// Changes to any other currency are ignored.
		if (targetCurrency == currency)
		{
			EnoughCurrencyCheck(DataCenter.Instance.CheckEnoughCurrency(currency, price));
		}
	}
	#endregion
}
