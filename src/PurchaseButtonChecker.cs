/*
 * Purchase button that, on each affordability result from PriceChecker, toggles its image setter,
 * and when setButtonInteractable is on also enables or disables the Button that must sit on the
 * same object.
 */
using UnityEngine;
using UnityEngine.UI;

using PriceFormat = System.Int64;

[RequireComponent(typeof(Button))]
public class PurchaseButtonChecker : PriceChecker
{
	[SerializeField] protected ImageSetter imageSetter;
	[SerializeField] protected bool setButtonInteractable = false;

	public bool SetButtonInteractable { get { return setButtonInteractable; } set { setButtonInteractable = value; } }

	protected override void EnoughCurrencyCheck(bool enough)
	{
		imageSetter.SetUIActive(enough);

		if (setButtonInteractable)
		{
			gameObject.GetComponent<Button>().interactable = enough;
		}
	}
}
