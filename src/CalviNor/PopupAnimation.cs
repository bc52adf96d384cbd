/*
 * Contract for popup transitions: Show and Close take a callback to run when done, and the
 * parameterless forms pass null.
 */
using UnityEngine;

namespace CalviNor
{
    public abstract class PopupAnimation : MonoBehaviour
    {
        public virtual void Show()
        {
            Show(null);
        }

        public abstract void Show(MethodVoid callback);

        public virtual void Close()
        {
            Close(null);
        }

        public abstract void Close(MethodVoid callback);
    }
}
