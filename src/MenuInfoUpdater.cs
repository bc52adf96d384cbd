/*
 * Shows tap damage and main currency on the base menu bar, and swaps the currency icon when the
 * currency type changes. It listens for damage updates and currency gains while enabled. When a
 * menu panel opens, it fades the bar out, stops listening and fades the control buttons in; when
 * every panel is hidden, it does the reverse.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.UI;
using CalviNor.UIAnimation;

public class MenuInfoUpdater : MonoBehaviour
{
	[SerializeField]
	Text battleInfoText;

	[SerializeField]
	Text currencyInfoText;

	[SerializeField]
	Image currencyIcon;

	[SerializeField]
	UITweenFadeCrossAnimation baseMenu;

	[SerializeField]
	UITweenFadeCrossAnimation[] controlButtons;

	[SerializeField]
	Sprite[] currencyIcons;

	public static MenuInfoUpdater Instance;

	Currency currentCurrency;

	void Awake()
	{
		Instance = this;
	}

	public void UpdateMainMenuInfo(string battleInfo, string currencyInfo, Currency type)
	{
		battleInfoText.text = battleInfo;
		currencyInfoText.text = currencyInfo;
		// The icon is replaced and resized only when the type differs from the last type shown;
		// currencyIcons is indexed by the Currency value.
		if(currentCurrency != type)
		{
			currentCurrency = type;
			currencyIcon.sprite = currencyIcons[(int)type];
			currencyIcon.SetNativeSize();
		}
	}

	public void OnMenuSwitched(MenuContent menu)
	{
		if(menu == MenuContent.Hiden)
		{
			baseMenu.FadeIn();
			// Calls its own enable and disable handlers directly to refresh the text and attach or
			// detach the event handlers along with the fade.
			OnEnable();
			for(int i = 0; i < controlButtons.Length; i++)
			{
				controlButtons[i].FadeOut();
			}
		}
		else
		{
			baseMenu.FadeOut();
			OnDisable();
			for(int i = 0; i < controlButtons.Length; i++)
			{
				controlButtons[i].FadeIn();
			}
		}
	}

	/// <summary>
	/// The argument is ignored; the double parameter only lets this method serve as a handler for
	/// both events.
	/// </summary>
	protected void UpdateMainMenuInfo(double data)
	{
		UpdateMainMenuInfo("Tap Damage " + DataCenter.Instance.Vellafen.Damage.ToDecimalDisplay(), DataCenter.Instance.MainCurrency.ToDecimalDisplay(), Currency.Coin);
	}

	void OnEnable()
	{
		UpdateMainMenuInfo(0);
		DataCenter.OnMainHeroDPSUpdated += UpdateMainMenuInfo;
		ActionController.OnMainCurrencyIncreased += UpdateMainMenuInfo;
	}

	void OnDisable()
	{
		DataCenter.OnMainHeroDPSUpdated -= UpdateMainMenuInfo;
		ActionController.OnMainCurrencyIncreased -= UpdateMainMenuInfo;
	}
}
