// Stand-in for UnityEngine.UI.Toggle: an on/off switch that raises onValueChanged on a change and keeps its group's rule.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField]
        bool m_IsOn;
        // Not stored: the wiring would give an empty field a new ToggleGroup of its own; code sets the group.
        [NonSerialized]
        ToggleGroup m_Group;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => m_IsOn;
            set => Set(value);
        }

        /// <summary>Joining a group with this toggle on turns the group's other toggles off.</summary>
        public ToggleGroup group
        {
            get => m_Group;
            set
            {
                if (m_Group != null) m_Group.UnregisterToggle(this);
                m_Group = value;
                if (m_Group == null || !IsActive()) return;
                m_Group.RegisterToggle(this);
                if (m_IsOn) m_Group.NotifyToggleOn(this);
            }
        }

        void Set(bool value)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && IsActive())
            {
                if (m_IsOn) m_Group.NotifyToggleOn(this);
                else if (!m_Group.allowSwitchOff && !m_Group.AnyTogglesOn())
                {
                    // The group forbids having none on: the last one on stays on, and nothing changed.
                    m_IsOn = true;
                    return;
                }
            }
            onValueChanged.Invoke(m_IsOn);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_Group != null) m_Group.RegisterToggle(this);
        }

        protected override void OnDisable()
        {
            if (m_Group != null) m_Group.UnregisterToggle(this);
            base.OnDisable();
        }

        /// <summary>A tap flips an active, interactable toggle.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }
    }
}
