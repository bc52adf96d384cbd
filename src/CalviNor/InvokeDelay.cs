/*
 * Runs one callback after a delay: each call adds a new component to the given GameObject, which
 * calls the stored action once and then removes itself.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CalviNor
{
    public class InvokeDelay : MonoBehaviour
    {
        private UnityAction action;

        public static void Invoke(GameObject go, UnityAction a, float delay)
        {
            InvokeDelay invoker = go.AddComponent<InvokeDelay>();
            invoker.action = a;
            invoker.Invoke("TargetAction", delay);
        }

        public void TargetAction()
        {
            action.Invoke();
            Destroy(this);
        }
    }
}
