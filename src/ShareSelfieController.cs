/*
 * Runs the visual steps of sharing a screenshot. PopFrame shows the frame with a dissolve and then
 * runs the caller's callback, and TakeScreenShotEffect plays a flash that swaps its color and
 * plays again. HideFrame dissolves the frame out and destroys this object, so it must be the last
 * call.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

[RequireComponent(typeof(Animator))]
public class ShareSelfieController : MonoBehaviour
{
    [SerializeField]private GameObject frameObject;
    [SerializeField]private ImageDissolve flashScreen;
    [SerializeField]private Text nameTextfield;
    [SerializeField]private ImageDissolve frameDissolve;
    [SerializeField]private GameObject loadingObject;

    public void PopFrame (MethodVoid callback)
    {
        frameObject.SetActive(true);
        // The callback is set before Play so it is in place when the dissolve finishes.
        frameDissolve.callback = callback;
        frameDissolve.Play();
    }

    public void TakeScreenShotEffect ()
    {
        flashScreen.callback = () => {
            flashScreen.SwapColor();
            flashScreen.Play();
        };
        flashScreen.Play();
        loadingObject.SetActive(true);
    }

    public void HideFrame ()
    {
        loadingObject.SetActive(false);
        frameDissolve.SwapColor();
        frameDissolve.callback = () => {
            Resources.UnloadUnusedAssets();
            // Destroying this object lets the container build a fresh overlay the next time its
            // controller is read.
            Destroy(gameObject);
        };
        frameDissolve.Play();
    }
}
