/*
 * Sets the localized "txt_world" text with the given value and sets the bar's fill amount to
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

public class StageBar : MonoBehaviour {
    [SerializeField]
    private Image bar;
    [SerializeField]
    private Localize description;
    public void UpdateContent(string hp, float progress)
    {
		description.Set("txt_world", hp);
        bar.fillAmount = progress;
    }
}
