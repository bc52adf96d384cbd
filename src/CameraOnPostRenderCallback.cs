/*
 * Runs an action once after the main camera next renders. RunOnPostRender adds this component to
 * Camera.main, and after invoking the action the component destroys itself.
 */
using UnityEngine;
using UnityEngine.Events;

public class CameraOnPostRenderCallback : MonoBehaviour
{
    public UnityAction action;

    private void OnPostRender()
    {
        if(action != null)
        {
            action.Invoke();
        }
        Destroy(this);
    }

    public static void RunOnPostRender(UnityAction action)
    {
        var onPostRender = Camera.main.gameObject.AddComponent<CameraOnPostRenderCallback>();
        onPostRender.action = action;
    }
}
