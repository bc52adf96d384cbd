/*
 * Lets the player pick a past birth date from three scrolling columns for day, month and year,
 * each filled with evenly spaced labels. The picked value is read back from each column's scroll
 * offset divided by the cell height, so building the labels and reading them must share cellHeight
 * and offset. SetDate either raises OnDateSelected and hides the picker, or plays an error
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DateSelectionView : MonoBehaviour {
	[SerializeField]
	protected ScrollRect[] date;
	[SerializeField]
	protected SelectedDateEvent OnDateSelected;

	[SerializeField]
	protected float offset = 170;
	/// <summary>
	/// Height of one label row; a column's scroll offset is turned into a row index with it.
	/// </summary>
	protected float cellHeight = 100;
	protected int currentYear = 2015;
	protected int defaultYear = 2000;

	[SerializeField]
	protected GeneralPopupAnimation popupAnimation;
	[SerializeField]
	protected GameObject blocker;
	[SerializeField]
	protected CalviNor.UIAnimation.UITweenColor errorAnimation;

	void Start()
	{
		GameObject obj = Resources.Load("Prefab/Date") as GameObject;
		InitScrollView(1, 31, 1, "00", obj, date[0].content, false, Vector2.zero);
		InitScrollView(1, 12, 1, "00", obj, date[1].content, false, Vector2.zero);
		currentYear = DateTime.Today.Year;
		float diff = currentYear - defaultYear;
		// Years run down from this year to 1900, and the column starts scrolled to defaultYear;
		// e.g. in 2024 the difference of 24 scrolls 2400 units, to the 2000 row.
		InitScrollView(currentYear, 1900, -1, "0000"
			, obj, date[2].content, true, new Vector2(0, cellHeight*diff));
	}

	/// <summary>
	/// Inits the scroll view.
	/// </summary>
	public void InitScrollView(int from, int to, int increase, string format
		, GameObject prefab, RectTransform content, bool isInitPosition, Vector2 position)
	{
		// The label count is the span plus one, e.g. 1 to 31 gives 31 rows; increase must step
		// from from toward to, so the last label equals to.
		int diff = Mathf.Abs(to - from);
		for (int i = 0; i <= diff; i++) {
			int value = from + i * increase;
			GameObject go = prefab.ToInstantiate (content);
			go.GetComponent<Text> ().text = value.ToString (format);
			RectTransform rt = go.transform as RectTransform;
			rt.anchoredPosition = new Vector2 (0, -i * cellHeight - offset);
		}

		// The content height covers all rows plus offset padding at the top and bottom, so the
		// first and last rows can reach the selection line.
		content.sizeDelta = new Vector2 (content.sizeDelta.x, (diff + 1) * cellHeight + 2 * offset);
		if (isInitPosition) {
			content.anchoredPosition = position;
		}
	}

	public void SetDate()
	{
		try
		{
			// Each column's row index is its scroll offset over cellHeight, rounded; years count
			// down from the current year, and months and days count up from 1. E.g. a day column
			// scrolled 900 units gives day 10.
			DateTime dt = new DateTime (currentYear - Mathf.RoundToInt (date [2].content.anchoredPosition.y / cellHeight)
				, 1 + Mathf.RoundToInt(date[1].content.anchoredPosition.y / cellHeight)
				, 1 + Mathf.RoundToInt(date[0].content.anchoredPosition.y / cellHeight));
			// Impossible combinations such as 31 February make the constructor throw, and dates of
			// today or later are rejected the same way, so both end in the catch.
			if (dt >= DateTime.Today)
			{
				throw new Exception();
			}
			if (OnDateSelected != null) {
				OnDateSelected.Invoke(dt);
			}
			Hide ();
		}
		catch(Exception)
		{
			Debug.Log("Wrong Input Date");
			if(!errorAnimation.gameObject.activeSelf) {
				errorAnimation.gameObject.SetActive (true);
			}
			errorAnimation.PlayForward ();
		}
	}

	public void Show()
	{
		blocker.SetActive (true);
		// Scrolling is turned back on only after the show animation finishes.
		popupAnimation.Show (() => {
			EnableScrollView (true);
		});

	}

	public void Hide()
	{
		blocker.SetActive (false);
		EnableScrollView (false);
		popupAnimation.Close (); 
	}

	public void EnableScrollView(bool isEnable)
	{
		for (int i = 0; i < date.Length; i++) {
			date [i].enabled = isEnable;
		}
	}
}

[Serializable]
public class SelectedDateEvent : UnityEngine.Events.UnityEvent<DateTime>
{
}
