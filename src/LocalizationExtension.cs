/*
 * Extension methods that pass a key, with optional format parameters, to the Localize component on
 * a Text or TextMeshProUGUI label. When the label has none, they add a UILocalize or TMProLocalize
 * component. An existing Localize of any kind is reused, so repeated calls add no further
 * components.
 */
using UnityEngine;
using UnityEngine.UI;

public static class LocalizationExtension {
	public static void SetLocalization(this Text text, string key)
	{
		CalviNor.Localize local = text.GetComponent<CalviNor.Localize> ();
		// Unity objects convert to false when missing or destroyed, so a new UILocalize is added
		// only then.
		if (!local) {
			local = text.gameObject.AddComponent<CalviNor.UILocalize> ();
		}
		local.Set (key);
	}

	public static void SetLocalization(this Text text, string key, params string[] parameters)
	{
		CalviNor.Localize local = text.GetComponent<CalviNor.Localize> ();
		if (!local) {
			local = text.gameObject.AddComponent<CalviNor.UILocalize> ();
		}
		local.Set (key, parameters);
	}

    public static void SetLocalization(this TMPro.TextMeshProUGUI text, string key)
    {
        CalviNor.Localize local = text.GetComponent<CalviNor.Localize>();
        if (!local)
        {
            // TextMesh Pro labels get TMProLocalize instead of UILocalize.
            local = text.gameObject.AddComponent<CalviNor.TMProLocalize>();
        }
        local.Set(key);
    }

    public static void SetLocalization(this TMPro.TextMeshProUGUI text, string key, params string[] parameters)
    {
        CalviNor.Localize local = text.GetComponent<CalviNor.Localize>();
        if (!local)
        {
            local = text.gameObject.AddComponent<CalviNor.TMProLocalize>();
        }
        local.Set(key, parameters);
    }
}
