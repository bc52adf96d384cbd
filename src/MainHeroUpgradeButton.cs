/*
 * Upgrade button group for the main hero, with steps of 1, 10 and 100 levels. It counts how many
 * steps in a row the player can afford and stores each checked price. It then labels the extra
 * buttons with their level step and price.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.UI;


public class MainHeroUpgradeButton : MultiButton
{
	[SerializeField]
	protected Text[] priceTags;

	protected double[] price = new double[3];
	protected override int GetActiveButtonCount()
	{
	    var maxCount = 3;
	    var count = 0;
		for(; count < maxCount; count++)
		{
			// The first step that can't be afforded ends the count. If 1 and 10 levels are
			// affordable but 100 is not, the result is 2.
			if(!DataCenter.Instance.CheckMainHeroPrice((int)Mathf.Pow(10,count), out price[count]))
			{
				return count;
			}
		}
		return count;
	}

	protected override void UpdateActiveButton(int activeButton)
	{
		base.UpdateActiveButton(activeButton);
	    var max = Mathf.Min(activeButton + 1, buttons.Length);
		// Starts at 1 because the main button has no price tag, and runs through index
		// activeButton. With activeButton 1, button 1 gets "+10" and the price written by the
		// failed check.
		for(int i = 1; i < max; i++)
		{
			priceTags[i].text = "+"+((int)Mathf.Pow(10,i)).ToString()+"\n" + price[i].ToDecimalDisplay();
		}
	}

	protected override void HideExtraButtons()
	{
		base.HideExtraButtons();
	}
}
