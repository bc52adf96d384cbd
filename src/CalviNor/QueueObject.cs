/*
 * Base for one step of the queue runner; status starts Waiting, and subclasses set it through the
 * protected field.
 */
using UnityEngine;

namespace CalviNor
{
    public abstract class QueueObject : MonoBehaviour
    {
        public QueueStatus Status
        {
            get { return status; }
        }

        protected QueueStatus status = QueueStatus.Waiting;

        public abstract void QueueStart();

        public abstract void QueueCompleted();
    }
}
