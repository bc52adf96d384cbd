// Stand-in for UnityEngine.UI.ToggleGroup: of the active toggles in it, turning one on turns the others off.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField]
        bool m_AllowSwitchOff;

        readonly List<Toggle> toggles = new List<Toggle>();

        /// <summary>Whether every toggle of the group may be off at once.</summary>
        public bool allowSwitchOff
        {
            get => m_AllowSwitchOff;
            set => m_AllowSwitchOff = value;
        }

        internal void RegisterToggle(Toggle toggle)
        {
            if (!toggles.Contains(toggle)) toggles.Add(toggle);
        }

        internal void UnregisterToggle(Toggle toggle) { toggles.Remove(toggle); }

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in toggles.ToArray())
                if (other != toggle) other.isOn = false;
        }

        internal bool AnyTogglesOn() { return toggles.Exists(t => t.isOn); }
    }
}
