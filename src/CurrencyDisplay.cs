/*
 * Shows the target currency's amount in a TextMeshPro label, formatted by DataCenter with or
 * without a unit icon.
 */
using UnityEngine;
using TMPro;

public class CurrencyDisplay : CurrencyUpdater {

	[SerializeField]
	protected TextMeshProUGUI currencyTap;
	[SerializeField]
	protected bool containUnitIcon = false;


	protected override void OnCurrencyChange (Currency currency)
	{
		currencyTap.text = DataCenter.Instance.GetCurrency (currency, containUnitIcon);
	}
}
