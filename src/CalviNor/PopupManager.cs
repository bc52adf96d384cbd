/*
 * Creates popups from Resources prefabs and tracks them. A stack holds the popups currently shown,
 * newest on top, and a queue holds parameter tables for popups waiting their turn. ShowPopup
 * displays a popup at once. AddPopupToQueueAndShow creates the popup inactive and hands it to
 * QueueSystem; when its turn comes, SimplePopup.QueueStart dequeues the next table and pushes
 * itself onto the stack. The remaining methods build parameter tables for common dialogs, plus a
 * loading popup that closes itself when a condition is met or a timeout passes.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace CalviNor
{
    public class PopupManager : SceneInstance<PopupManager>
    {
        private Stack<SimplePopup> popupList = new Stack<SimplePopup>();
        private Queue<Hashtable> queuePopupData = new Queue<Hashtable>();

        void Awake()
        {
            instance = this;
            // Survives scene loads; OnLevelWasLoaded then drops the tracking left from the
            // previous scene.
            DontDestroyOnLoad(this);
        }

        void OnLevelWasLoaded(int level)
        {
            popupList = new Stack<SimplePopup>();
            queuePopupData = new Queue<Hashtable>();
        }

        public SimplePopup ActivePopup
        {
            get
            {
                return popupList.Count > 0 ? popupList.Peek() : null;
            }
            set
            {
                // Setting pushes rather than replaces, so the previous popup stays underneath.
                popupList.Push(value);
            }
        }

        public Hashtable QueuePopupData
        {
            get
            {
                // Reading consumes the table, so each read hands the next queued popup its
                // parameters; tables are matched to popups by order alone.
                return queuePopupData.Count > 0 ? queuePopupData.Dequeue() : null; ;
            }
        }

        public void RemoveActivePopup()
        {
            if (popupList.Count > 0)
            {
                popupList.Pop();
            }
        }

        public GameObject GetPopupPrefab(PopupPrefab popup)
        {
            // The enum name is the prefab file name under Resources/Prefab/Popup; a missing prefab
            // gives null.
            return Resources.Load("Prefab/Popup/" + popup.ToString()) as GameObject;
        }

        public SimplePopup ShowPopup(Hashtable parameters)
        {
            // Popups go under the scene's PopupContainer when one exists, otherwise under this
            // persistent manager.
            return ShowPopup(parameters, SceneInstance<PopupContainer>.Instance != null ? SceneInstance<PopupContainer>.Instance.transform : transform);
        }

        public SimplePopup ShowPopup(Hashtable parameters, Transform parent)
        {
            GameObject popupObj = ReuseableObjectManager.Instantiate((GameObject)parameters[PopupProperty.Prefab], Vector3.zero, Quaternion.identity);
            // Passing false keeps the local layout instead of the world position, and making the
            // popup the last sibling draws it above earlier ones.
            popupObj.transform.SetParent(parent, false);
            popupObj.transform.localScale = Vector3.one;
            popupObj.transform.SetAsLastSibling();

            // Pushed before SetParameters and Show so that ActivePopup already refers to the new
            // popup.
            popupList.Push(popupObj.GetComponent<SimplePopup>());
            ActivePopup.SetParameters(parameters);
            ActivePopup.Show();
            return ActivePopup;
        }

        public void AddPopupToQueueAndShow(Hashtable parameters)
        {
            AddPopupToQueueAndShow(parameters, SceneInstance<PopupContainer>.Instance != null ? SceneInstance<PopupContainer>.Instance.transform : transform);
        }

        public void AddPopupToQueueAndShow(Hashtable parameters, Transform parent)
        {
            GameObject popupObj = ReuseableObjectManager.Instantiate((GameObject)parameters[PopupProperty.Prefab], Vector3.zero, new Quaternion(0, 0, 0, 0));
            popupObj.transform.SetParent(parent, false);
            popupObj.transform.localScale = Vector3.one;
            popupObj.transform.SetAsLastSibling();
            // Kept inactive until QueueSystem starts it, while its parameters wait in
            // queuePopupData.
            popupObj.SetActive(false);

            SimplePopup sp = popupObj.GetComponent<SimplePopup>();
            queuePopupData.Enqueue(parameters);

            QueueSystem.AddQueueWithExecution(sp);
        }

        public void ShowMessagePopup(string title, string desc)
        {
            Hashtable ht = new Hashtable();
            ht[PopupProperty.Prefab] = GetPopupPrefab(PopupPrefab.SimplePopup);
            ht[PopupProperty.Title] = title;
            ht[PopupProperty.Description] = desc;
            // The OK button is anchored bottom center and raised 100 units; its action is null, so
            // it only closes the popup.
            ht[PopupProperty.ConfirmButton] = new ButtonFormat("txt_ok", null, SpriteAlignment.BottomCenter, false, new Vector3(0, 100f));
            ShowPopup(ht);
        }

        public void ShowGemShopPopup()
        {
            Hashtable ht = new Hashtable();
            ht[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.StorePopup);
            PopupManager.Instance.AddPopupToQueueAndShow(ht);
        }

        public void NoInternetPopup()
        {
            Hashtable ht = new Hashtable();
            ht[PopupProperty.Prefab] = GetPopupPrefab(PopupPrefab.SimplePopup);
            ht[PopupProperty.Title] = "txt_network_problem";
            ht[PopupProperty.Description] = "txt_connection_fail";
            ht[PopupProperty.ConfirmButton] = new ButtonFormat("txt_ok", null, SpriteAlignment.BottomCenter, false, new Vector3(0, 100f));
            ShowPopup(ht);
        }

        public void UnstableInternetPopup()
        {
            Hashtable ht = new Hashtable();
            ht[PopupProperty.Prefab] = GetPopupPrefab(PopupPrefab.SimplePopup);
            ht[PopupProperty.Title] = "txt_network_problem";
            ht[PopupProperty.Description] = "txt_unstable_internet";
            ht[PopupProperty.ConfirmButton] = new ButtonFormat("txt_ok", null, SpriteAlignment.BottomCenter, false, new Vector3(0, 100f));
            ShowPopup(ht);
        }

        public void QuitGamePopup()
        {
            Hashtable ht = new Hashtable();
            ht[PopupProperty.Prefab] = GetPopupPrefab(PopupPrefab.SimplePopup);
            ht[PopupProperty.Title] = "txt_quit_game";
            ht[PopupProperty.Description] = "txt_quit_game_content";
            // Yes sits at the bottom left, shifted by (150, 100), and quits the application; No
            // sits mirrored at the bottom right and only closes. The dialog is queued rather than
            // shown at once.
            ht[PopupProperty.ConfirmButton] = new ButtonFormat("txt_yes", delegate { Application.Quit(); }, SpriteAlignment.BottomLeft, isAutoPivot: false, alignOffset: new Vector3(150, 100));
            ht[PopupProperty.DismissButton] = new ButtonFormat("txt_no", null, SpriteAlignment.BottomRight, false, new Vector3(
                -150, 100));
            AddPopupToQueueAndShow(ht);
        }

        /// <summary>
        /// Shows the loading popup under this persistent manager, so it outlives a scene change
        /// as the listener that closes it does.
        /// </summary>
        public SimplePopup ShowLoadingPopup()
        {
            Hashtable ht = new Hashtable();
            ht[PopupProperty.Prefab] = GetPopupPrefab(PopupPrefab.LoadingPopup);
            return ShowPopup(ht, transform);
        }

        public SimplePopup ShowAdvanceLoadingPopup(ConditionResult condition, MethodVoid timeoutCallback, float timeout)
        {
            SimplePopup popup = ShowLoadingPopup();
            // Polls every 0.2 s, and the popup closes when the condition holds or the time runs
            // out.
            StartCoroutine(LoadingPopupListener(condition, timeoutCallback, timeout, 0.2f, popup));
            return popup;
        }

        public void ShowAdvanceLoadingPopup(ConditionResult condition, float timeout)
        {
            ShowAdvanceLoadingPopup(condition, null, timeout);
        }

        public void ShowMathGatePopup(UnityAction action)
        {
            Hashtable ht = new Hashtable();
            // The action travels under the string key "callback" for the gate popup to read.
            ht["callback"] = action;
            ht[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.MathGatePopup);
            ShowPopup(ht);
        }

        public void HandleShowMathGatePopup(UnityAction action)
        {
            // If PluginWrapper reports no valid age, the gate is shown first; otherwise the action
            // runs at once.
            if (!PluginWrapper.Instance.IsValidAge)
            {
                ShowMathGatePopup(action);
            }
            else
            {
                action.Invoke();
            }
        }

        protected IEnumerator LoadingPopupListener(ConditionResult condition, MethodVoid timeoutCallback, float timeout, float checkPeriod, SimplePopup targetPopup)
        {
            float time = 0f;
            bool isTimeout = true;
            // Each pass waits first and then checks, so the condition is never tested at time
            // zero; with a timeout of 1 it is polled about five times.
            while (timeout > time)
            {
                yield return new WaitForSeconds(checkPeriod);
                time += checkPeriod;

                if (condition())
                {
                    isTimeout = false;
                    break;
                }
            }

            // Closes on success and on timeout alike, but the callback runs only after a timeout.
            targetPopup.Close();

            if (isTimeout && timeoutCallback != null)
            {
                timeoutCallback();
            }
        }
    }
}
