/*
 * Base for components that reapply localized text when enabled and whenever
 * Localization.LocalizeUpdate fires, unsubscribing when disabled so inactive objects get no
 * updates.
 */
using UnityEngine;

public abstract class FontSetter : MonoBehaviour {
	protected float baseFontSize = -1f;
	protected bool isBestFit = false;

	protected virtual void OnEnable()
	{
		OnLocalize ();
		CalviNor.Localization.LocalizeUpdate += OnLocalize;
	}

	protected virtual void OnDisable()
	{
		CalviNor.Localization.LocalizeUpdate -= OnLocalize;
	}

	public abstract void OnLocalize();
	public abstract void SetFontSize( );
}
