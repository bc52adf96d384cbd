/*
 * Restores this object's scale to one each time it is enabled.
 */
using UnityEngine;

public class ButtonSizeResetter : MonoBehaviour
{
    private void OnEnable()
    {
        transform.localScale = Vector3.one;
    }
}
