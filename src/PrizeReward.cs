/*
 * Shows one reward as an icon sprite and an amount string, which Set assigns together.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrizeReward : MonoBehaviour
{
	[SerializeField] protected Image iconImage;
	[SerializeField] protected Text amoutText;

	public void Set(Sprite image, string text)
	{
		iconImage.sprite = image;
		amoutText.text = text;
	}
}
