/*
 * Base popup: it stores parameters, runs InitPopup, plays its PopupAnimation and raises will and
 * did events around showing and closing. It also acts as a queue item: QueueStart pulls the next
 * parameter table from PopupManager and shows the popup, and deactivation at the end of closing
 * marks the item completed.
 */
using UnityEngine;
using System.Collections;
using BRALETIXReport;

namespace CalviNor
{
    [RequireComponent (typeof(PopupAnimation))]
    public class SimplePopup : QueueObject
    {
        public delegate void PopupEvent();
        public event PopupEvent PopupWillShowEvent;
        public event PopupEvent PopupDidShowEvent;
        public event PopupEvent PopupWillCloseEvent;
        public event PopupEvent PopupDidCloseEvent;

        protected PopupAnimation transition;
        protected Hashtable parameters;

        public PopupAnimation PopupAnimation
        {
            get 
            {
                // Falls back to GetComponent when transition is unset; RequireComponent guarantees
                // that one exists.
                return transition ? transition : GetComponent<PopupAnimation>();
            }
        }

        public override void QueueStart()
        {
            status = QueueStatus.Executing;
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
            // Consumes the next queued table, so popups must start in the order they were queued.
            SetParameters(PopupManager.Instance.QueuePopupData);
            PopupManager.Instance.ActivePopup = this;
            Show();
        }

        public override void QueueCompleted()
        {
            status = QueueStatus.Completed;
        }

        protected virtual void OnDisable()
        {
            // Reached when PopupDidClose deactivates the object, or when it is disabled any other
            // way.
            if (status != QueueStatus.Completed)
            {
                QueueCompleted();
            }
        }

        public virtual void SetParameters(Hashtable parameters)
        {
            this.parameters = parameters;
        }

        protected virtual void InitPopup()
        {

        }

        public virtual void Show()
        {
            try
            {
                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                }

                if (parameters != null)
                { 
                    // Popups shown without parameters skip InitPopup.
                    InitPopup();
                }

                if (PopupWillShowEvent != null) {
                    PopupWillShowEvent();
                }

                // The DidShow hooks fire only from the open animation's end callback.
                PopupAnimation.Show(delegate
                    {
                        PopupDidShow();
                        if (PopupDidShowEvent != null)
                        {
                            PopupDidShowEvent();
                        }
                    });   
            }
            catch(System.Exception e)
            {
                // Any exception during setup or the animation start closes the popup and logs the
                // message.
                Close();
                Debug.LogError("Popup: " + e.Message);
            }
        }

        public virtual void Close()
        {
            if (PopupWillCloseEvent != null) {
                PopupWillCloseEvent();
            }
            // Pops the manager's top entry at once, before the close animation plays.
            PopupManager.Instance.RemoveActivePopup();
            PopupAnimation.Close(delegate {
                PopupDidClose();
                if (PopupDidCloseEvent != null)
                {
                    PopupDidCloseEvent();
                }
            });
        }

        public virtual void PopupDidShow()
        {

        }

        public virtual void PopupDidClose()
        {
            // Deactivation triggers OnDisable, which completes the queue item.
            gameObject.SetActive(false);
        }

        public virtual void BackAction()
        {
            Close();
        }
    }
}
