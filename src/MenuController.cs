/*
 * Switches between menu panels that are indexed by the MenuContent enum, and can hide all of them.
 * The enum value is used as the index into menuAnimations, buttonStyleSetters and the button
 * order. Switching fades the current panel out, resets its button style, then fades the new panel
 * in and marks its button active. Listeners get the resulting menu through OnMenuSwitched, and a
 * static Instance set in Awake gives other code access.
 */
using System;
using CalviNor;
using CalviNor.UIAnimation;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[Serializable]
public class MenuEvent : UnityEvent<MenuContent>
{
}

public class MenuController : MonoBehaviour
{
	[SerializeField]
	Button[] menuButtons;

	[SerializeField]
	UITweenFadeCrossAnimation[] menuAnimations;

	[SerializeField]
	MenuContent defaultMenu = MenuContent.Skill;

	[SerializeField]
	ButtonStyleSetter[] buttonStyleSetters;

	[SerializeField]
	MenuEvent OnMenuSwitched;

	[SerializeField]
	MenuSwitcher menuSwitcher;

	/// <summary>
	/// Hiden means no panel is shown; it is also the start value, so the first SwitchMenu call in
	/// Start always takes effect.
	/// </summary>
	MenuContent currentMenu = MenuContent.Hiden;

	/// <summary>
	/// Last menu that was opened; SwitchActiveSkillMenu reopens it after a hide.
	/// </summary>
	MenuContent previousMenu;

	#region Properties

	public MenuContent CurrentMenu
	{
		get { return currentMenu; }
	}

	public Button[] MenuButtons
	{
		get
		{
			return menuButtons;
		}
	}
	#endregion

	public static MenuController Instance;

	#region MonoBehaviour methods

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start()
	{
		for(int i = 0; i < menuButtons.Length; i++)
		{
			int index = i; //Unity can't access the local variable i
			menuButtons[i].onClick.AddListener(()=>{SwitchMenu(index);});
		}
		// Only the default panel starts active, so the other panels are inactive until they are
		// first switched to.
		var initIndex = (int)defaultMenu;
		for(int i = 0; i < menuAnimations.Length; i++)
		{
			menuAnimations[i].gameObject.SetActive(i == initIndex);
		}
		SwitchMenu(defaultMenu);
	}
	#endregion

	#region menu methods

	public virtual void SwitchMenu(int menuIndex)
	{
		SwitchMenu((MenuContent)menuIndex);
		// The click sound plays only on the index path used by the menu buttons, not on direct
		// enum calls.
		Singleton<SoundManager>.Instance.Play("MenuButtonClick");
	}

	public virtual void SwitchMenu(MenuContent menuName)
	{
		// Choosing the menu that is already open changes nothing, but the event below still fires.
		if(menuName != currentMenu)
		{
			HideMenu();
			var index = (int)menuName;
			if(!menuAnimations[index].gameObject.activeSelf)
			{
				menuAnimations[index].gameObject.SetActive(true);
			}
			menuAnimations[index].FadeIn();
			buttonStyleSetters[index].SetStatus(ButtonStatus.Active);
			currentMenu = menuName;
			previousMenu = menuName;
		}
		if(OnMenuSwitched != null)
		{
			OnMenuSwitched.Invoke(currentMenu);
		}
	}

	public virtual void SwitchToShopEffect()
	{
		menuSwitcher.Switch(0);
	}

	public virtual void HideMenu()
	{
		if(currentMenu != MenuContent.Hiden)
		{
			menuAnimations[(int)currentMenu].FadeOut();
			buttonStyleSetters[(int)currentMenu].SetStatus(ButtonStatus.Normal);
			currentMenu = MenuContent.Hiden;
		}
	}

	public virtual void SwitchActiveSkillMenu()
	{
		// Toggles between hidden and the last opened menu; the event fires whichever branch runs.
		if(currentMenu == MenuContent.Hiden)
		{
			SwitchMenu(previousMenu);
		}
		else
		{
			HideMenu();
		}
		if(OnMenuSwitched != null)
		{
			OnMenuSwitched.Invoke(currentMenu);
		}
	}
	#endregion
}
