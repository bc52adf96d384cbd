/*
 * Builds the share-selfie overlay from a Resources prefab the first time Controller is read and
 * parents it under this object. Later reads reuse it until the controller is destroyed, after
 * which a new one is built.
 */
using UnityEngine;
using CalviNor;

public class ShareSelfieContainer : MonoBehaviour {

    public static ShareSelfieContainer Instance;

    private ShareSelfieController controller;
    public ShareSelfieController Controller {
        get {
            if (controller == null) {
                var obj = Instantiate(Resources.Load("Prefab/ShareSelfie"), Vector3.zero, Quaternion.identity) as GameObject;
                controller = obj.GetComponent<ShareSelfieController>();
                var rect = obj.GetComponent<RectTransform>();
                rect.SetParent(this.transform);
                rect.localScale = Vector3.one;
                rect.anchoredPosition3D = Vector3.zero;
                // A zero size delta makes the rect match the area between its anchors; with zero
                // position and unit scale, this undoes any offset left by instantiation.
                rect.sizeDelta = new Vector2(0f, 0f);
            }
            return controller;
        }
    }

    private void Awake () {
        Instance = this;
    }
}
