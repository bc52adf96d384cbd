/*
 * Applies one ButtonStatus to every StatusSetter in imageSetters, so all of a button's images
 * switch together. SetUIActive maps true to Normal and false to Deactive. An ImageSetter is
 * required on the same object, but the shown methods use only the array.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ImageSetter))]
public class ButtonStyleSetter : MonoBehaviour
{
    [SerializeField]
    private StatusSetter[] imageSetters;

    /// <summary>
    /// Shortcut for SetStatus
    /// </summary>
    public void SetUIActive(bool isOn)
    {
        if (isOn)
        {
            this.SetStatus(ButtonStatus.Normal);
        }
        else
        {
            this.SetStatus(ButtonStatus.Deactive);
        }
    }

    /// <summary>
    /// Set normal/deactive status of button.
    /// </summary>
    public void SetStatus(ButtonStatus status)
    {
        for (int i = 0; i < imageSetters.Length; ++i)
        {
            this.imageSetters[i].SetStatus(status);
        }
    }
}
