/*
 * Base component for text that shows a translated string for a key and redraws itself when the
 * language changes. While enabled it listens to Localization.LocalizeUpdate, and it unsubscribes
 * on disable. A render happens in Start, on each update event, when Key is assigned and when
 * either Set overload is called. Subclasses decide which label receives the text through
 * TextSetter and TextSetterWithParameters.
 */
using UnityEngine;

namespace CalviNor
{
    [DisallowMultipleComponent]
    public abstract class Localize : MonoBehaviour
    {
        [SerializeField]
        protected string key;
        /// <summary>
        /// Stays false until Start runs. Unity calls OnEnable before the first Start, so the first
        /// render happens only in Start and not twice.
        /// </summary>
        protected bool mStarted;
        protected bool withParameters;
        protected object[] parameters;
        public string Key
        {
            get
            {
                return key;
            }

            set
            {
                key = value;
                OnLocalize();
            }
        }

        protected virtual void OnEnable()
        {
            Localization.LocalizeUpdate += OnLocalize;
            if(mStarted){
                OnLocalize();
            }
        }

        protected virtual void OnDisable()
        {
            Localization.LocalizeUpdate -= OnLocalize;
        }

        protected virtual void Start()
        {
            mStarted = true;
            OnLocalize();
        }

        public virtual void OnLocalize()
        {
            // A null or empty key draws nothing, and whatever text the label already holds stays.
            if (!string.IsNullOrEmpty(key))
            {
                if (withParameters)
                {
                    TextSetterWithParameters();
                } else
                {
                    TextSetter();
                }
               
            }
        }

        public void Set(string key)
        {
            // Clearing the flag and the array means later language updates redraw plain text, not
            // text from an earlier parameterised call.
            withParameters = false;
            parameters = null;
            Key = key;
        }

        public void Set(string key, params object[] parameter)
        {
            // The arguments are kept, so each later language change formats the new translation
            // with the same values.
            withParameters = true;
            parameters = parameter;
            Key = key;
        }

        protected abstract void TextSetter();
        protected abstract void TextSetterWithParameters();
    }
}
