/*
 * Contract for one tutorial step: the manager calls SetData, then Show. The entry reports back to
 * the manager as it shows, hides and receives clicks.
 */
using UnityEngine;
using SimpleJSON;

namespace CalviNor
{
    public abstract class TutorialEntry : MonoBehaviour
    {
        /// <summary>
        /// JSON field naming the Resources prefab an entry instantiates.
        /// </summary>
        public static string KEY_PREFAB_NAME = "prefabName";

        public abstract void SetData(JSONNode data);
        public abstract void Show();
        public abstract void Hide();
        public abstract void HandleShowAnimation();
        public abstract void HandleHideAnimation();
        public abstract void ButtonOnClick();
    }
}
