/*
 * Runs one tutorial step described by a JSON object. Show tells the manager, clears the previous
 * step's button, sets the blocking image, then waits "delay" seconds. After that it toggles the
 * listed objects, finds or clones the target button, highlights it and plays the show animation.
 * When the step shows, it either waits for the target button's click or hides itself. Hide goes
 * through the manager, and the manager then moves on. The same instance can be reused by entries
 * that load no prefab, so per-step state is reset each time.
 */
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace CalviNor
{
    public class SimpleTutorialEntry : TutorialEntry
    {
        /// <summary>
        /// Field names looked up in the step's JSON object.
        /// </summary>
        public static string KEY_SHOW_ANIMATION_TYPE = "showAnimationType";
        public static string KEY_SHOW_ANIMATION_NAME = "showAnimationName";
        public static string KEY_HIDE_ANIMATION_TYPE = "hideAnimationType";
        public static string KEY_HIDE_ANIMATION_NAME = "hideAnimationName";
        public static string KEY_AUTO_HIDE = "autoHide";
        public static string KEY_DIALOG_TXT = "dialogText";
        public static string KEY_PREFAB_BUTTON_NAME = "prefabButtonName";
        public static string KEY_SCENE_BUTTON_NAME = "sceneButtonName";
        public static string KEY_CLICK_SOUND = "clickSound";
        public static string KEY_HIGHLIGHT_BUTTON = "highlightButton";
        public static string KEY_ENABLE_GAMEOBJECTS = "enableGameObjects";
        public static string KEY_DISABLE_GAMEOBJECTS = "disableGameObjects";
        public static string KEY_DELAY = "delay";
        public static string KEY_ENABLE_BLOCK = "enableBlock";


        protected JSONNode tutorialData;
        /// <summary>
        /// This can be a clone of a whole scene object while targetButton is a Button found in its
        /// children, so the two are not always the same object.
        /// </summary>
        protected GameObject targetButtonObj;
        protected Button targetButton;
        private GameObject clonedButtonObj;
        [SerializeField]
        protected Animator tutorialAnimator;
        [SerializeField]
        protected Text generalText;
        [SerializeField]
        protected HighlightWithArrow highlightButton;
        public override void SetData(JSONNode data)
        {
            tutorialData = data;
        }

        public override void Show()
        {
            Singleton<TutorialManager>.Instance.TutorialWillShow(this);
            // Removes the click listener that was added for the previous step, because this
            // instance may be showing its second or later entry.
            ResetPrefab();
            SetBlock();

            gameObject.SetActive(true);
            // A missing "delay" reads as 0.
            float delay = tutorialData[KEY_DELAY].AsFloat;
            Invoke("showDelayed", delay);
        }

        protected virtual void SetBlock()
        {
            Image block = GetComponent<Image>();
            if (block != null)
            {
                // When "enableBlock" is missing, the block Image is enabled. Otherwise its boolean
                // value is used.
                if (tutorialData[KEY_ENABLE_BLOCK] == null)
                {
                    block.enabled = true;
                } else
                {
                    block.enabled = tutorialData[KEY_ENABLE_BLOCK].AsBool;
                }
            }
        }

        protected virtual void showDelayed()
        {
            // The enable list is applied before the disable list, so a name listed in both ends up
            // inactive.
            SetTargetGameObjects(true);
            SetTargetGameObjects(false);
            SetTargetButton ();
            HighlightTargetButton();
            HandleShowAnimation();
        }

        public override void HandleShowAnimation()
        {
            // Only "CrossFade" and a missing type are handled. Any other value does nothing here,
            // and a CrossFade path does not call tutorialDidShow from this code.
            string type = (string)tutorialData[KEY_SHOW_ANIMATION_TYPE];
            switch (type)
            {
                case "CrossFade":
                    string animationName = (string)tutorialData[KEY_SHOW_ANIMATION_NAME];
                    // A transition duration of 0 switches to the named state at once.
                    tutorialAnimator.CrossFade(animationName, 0);
                    break;
                case null:
                    tutorialDidShow();
                    break;
            }
        }

        protected virtual void tutorialDidShow()
        {
            Singleton<TutorialManager>.Instance.TutorialDidShow(this);
            // With a target button, the step stays open until that button is clicked. Without one,
            // a missing "autoHide" or "autoHide": true hides the step at once, and false leaves it
            // shown.
            if (targetButtonObj)
            {
                targetButtonObj.SetActive(true);
            } else if (string.IsNullOrEmpty((string)tutorialData[KEY_AUTO_HIDE])|| tutorialData[KEY_AUTO_HIDE].AsBool)
            {
                Hide();
            }
        }

        public override void Hide()
        {
            Singleton<TutorialManager>.Instance.TutorialWillHide(this);
            HandleHideAnimation();
        }

        public override void HandleHideAnimation()
        {
            string type = (string)tutorialData[KEY_HIDE_ANIMATION_TYPE];
            switch (type)
            {
                case "CrossFade":
                    string animationName = (string)tutorialData[KEY_HIDE_ANIMATION_NAME];
                    tutorialAnimator.CrossFade(animationName, 0);
                    break;
                case null:
                    tutorialDidHide();
                    break;
            }
        }

        protected virtual void tutorialDidHide()
        {
            Singleton<TutorialManager>.Instance.TutorialDidHide(this);
        }

        public override void ButtonOnClick()
        {
            // Deactivates the target before the manager hides the entry, so it can't be clicked
            // twice.
            targetButtonObj.SetActive(false);
            Singleton<TutorialManager>.Instance.TutorialButtonOnClick(this);
        }

        public virtual void ResetPrefab()
        {
            if (targetButton) {
                targetButton.onClick.RemoveListener(ButtonOnClick);
            }
            targetButton = null;
            targetButtonObj = null;
            if (clonedButtonObj)
            {
                Destroy(clonedButtonObj);
            }
            clonedButtonObj = null;
            if (highlightButton)
            {
                highlightButton.enabled = false;
            }
        }

        public virtual void SetTargetButton()
        {
            string name = (string)tutorialData[KEY_PREFAB_BUTTON_NAME];
            // The first search is under this entry's own hierarchy by "prefabButtonName". The
            // scene lookup runs only when that fails or the name is absent.
            Transform target = name != null ? transform.FindRecursively(name) : null;
            if (target != null)
            {
                targetButton = target.GetComponent<Button>();
                targetButtonObj = targetButton.gameObject;
            }
            else
            {
                name = (string)tutorialData[KEY_SCENE_BUTTON_NAME];
                GameObject obj = GameObject.Find(name);
                if (obj != null)
                {
                    // The scene object is copied at its world position and rotation and placed
                    // under this entry, so the original stays in place while the copy acts as the
                    // target.
                    GameObject t = Object.Instantiate(obj, obj.transform.position, obj.transform.rotation) as GameObject;
                    t.transform.SetParentAndKeepScale(transform);
                    targetButtonObj = t;
                    clonedButtonObj = t;
                    targetButton = t.GetComponentInChildren<Button>();
                }
            }

            if (targetButton != null)
            {
                // The listener added here is removed by ResetPrefab at the start of the next Show.
                targetButton.onClick.AddListener(ButtonOnClick);
            }
        }

        public virtual void SetTargetGameObjects(bool enable)
        {
            // Object names are resolved under the manager's canvas, and only names that are found
            // are toggled.
            JSONArray gameObjectArr = tutorialData[enable ? KEY_ENABLE_GAMEOBJECTS : KEY_DISABLE_GAMEOBJECTS].AsArray;
            if (gameObjectArr != null)
            {
                foreach (JSONData n in gameObjectArr)
                {
                    Transform t = Singleton<TutorialManager>.Instance.TargetCanvasTransform.FindRecursively(n.Value);
                    if (t != null)
                    {
                        t.gameObject.SetActive(enable);
                    }
                }
            }
        }

        public virtual void HighlightTargetButton()
        {
            // Highlights only when a button was found, "highlightButton" is true, and the button
            // is active and enabled.
            if (targetButton == null || !tutorialData[KEY_HIGHLIGHT_BUTTON].AsBool || !targetButton.IsActive())
            {
                return;
            }

            // TargetGameObject must be set before enabling, because HighlightWithArrow reads it in
            // OnEnable.
            highlightButton = gameObject.GetComponent<HighlightWithArrow>();
            highlightButton.TargetGameObject = targetButtonObj;
            highlightButton.enabled = true;
        }

        public virtual void ChangeGeneralText()
        {
            // "dialogText" holds a localization key, not the text to display.
            string generalTextConfig = (string)tutorialData[KEY_DIALOG_TXT];
            if (generalTextConfig != null)
            {
                generalText.text = Localization.Get(generalTextConfig);
            }
        }
    }
}
