/*
 * Whenever the object is enabled, sizes its LayoutElement to the native size of the first Image
 * found on itself or its children, so a parent layout group spaces it to match the sprite. If
 * there is no Image, the previous preferred sizes stay as they are.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(LayoutElement))]
public class AutoLayoutElementSize : MonoBehaviour {
    protected LayoutElement mLayout;

    protected LayoutElement layout {
        get {
            if(mLayout == null) {
                mLayout = GetComponent<LayoutElement>();
            }
            return mLayout;
        }
    }

    protected virtual void OnEnable() {
        ResetLayoutSize();
    }

    public void ResetLayoutSize() {
        Image image = GetComponentInChildren<Image>();
        if(image != null) {
            image.SetNativeSize();
            layout.preferredHeight = image.preferredHeight;
            layout.preferredWidth = image.preferredWidth;
        }
    }
}
