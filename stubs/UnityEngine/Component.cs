// Stand-in for UnityEngine.Component and Behaviour: a part of a GameObject; a Behaviour can be switched on and off.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject attachedObject;

        public GameObject gameObject => attachedObject;
        public Transform transform => attachedObject?.transform;
        public string tag { get => attachedObject.tag; set => attachedObject.tag = value; }

        public bool CompareTag(string t) { return attachedObject.CompareTag(t); }
        public T GetComponent<T>() { return attachedObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return attachedObject.GetComponent(type); }
        public Component GetComponent(string type) { return attachedObject.GetComponent(type); }
        public T[] GetComponents<T>() { return attachedObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return attachedObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return attachedObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return attachedObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return attachedObject.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { attachedObject.GetComponentsInChildren(includeInactive, result); }
        public T GetComponentInParent<T>() { return attachedObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return attachedObject.GetComponentsInParent<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null) { attachedObject.SendMessage(methodName, value); }
        public void BroadcastMessage(string methodName, object value = null) { attachedObject.BroadcastMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => enabledFlag && !destroyed && attachedObject != null && attachedObject.activeInHierarchy;
    }
}
