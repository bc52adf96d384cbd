/*
 * Invokes OnClick when the mouse is pressed on this object's collider.
 */
using UnityEngine;
using UnityEngine.Events;

public class ColliderButton : MonoBehaviour
{
    [SerializeField]
    protected UnityEvent OnClick;

    private void OnMouseDown()
    {
        if (OnClick != null)
        {
            OnClick.Invoke();
        }
    }
}
