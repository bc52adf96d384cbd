/*
 * Runs queued steps one after another. Each QueueObject is started, then Update polls its Status
 * every frame and moves on once it reads Completed. An incomplete step is rechecked every second
 * and skipped only if it is null or its GameObject is inactive, so an active step that never
 * completes holds the queue. AddQueue accepts steps only while idle, whereas AddQueueAndExecute
 * also appends mid-run and starts running when idle. Static wrappers reach the instance stored in
 * Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace CalviNor
{
    public class QueueSystem : SceneInstance<QueueSystem>
    {
        /// <summary>
        /// Seconds an incomplete step waits before its object is checked for being gone or
        /// inactive.
        /// </summary>
        private const float timeOut = 1f;

        /// <summary>
        /// The current running queue
        /// </summary>
        QueueObject currentQueue;

        /// <summary>
        /// The status of the queue system
        /// </summary>
        QueueStatus queueSystemStatus = QueueStatus.Waiting;

        /// <summary>
        /// The list holds the queues waiting for download
        /// </summary>
        Queue<QueueObject> queues = new Queue<QueueObject>();

        /// <summary>
        /// Set in Awake and used by every static wrapper, so those calls need this component to
        /// have woken first.
        /// </summary>
        private static QueueSystem instance;

        // The time count, resets after the current Queue is Completed and counts up again for the next Queue
        private float waitingTime = 0;

        // Is the queue system listening to an event
        private bool isListen = false;

        private void Awake()
        {
            instance = this;
            // The runner object stays alive when scenes change.
            DontDestroyOnLoad(this);
        }

        public static void ExecuteQueues()
        {
            instance.StartExecuteQueues();
        }

        public static void AddWaitingQueue(QueueObject queue)
        {
            instance.AddQueue(queue);
        }

        public static void AddQueueWithExecution(QueueObject queue)
        {
            instance.AddQueueAndExecute(queue);
        }

        public static bool ExistenceInQueue(Type t)
        {
            return instance.CheckExistenceInQueue(t);
        }

        void StartExecuteQueues()
        {
            // A second call while running is ignored, so two steps are never started side by side.
            if (queueSystemStatus == QueueStatus.Executing) 
                return;
            queueSystemStatus = QueueStatus.Executing;
            NextQueue();
        }

        void AddQueue(QueueObject queue)
        {
            // Plain adding is refused while executing; use AddQueueAndExecute to append to a
            // running queue.
            if (queueSystemStatus == QueueStatus.Waiting)
            {
                queues.Enqueue(queue);
            }
            else
            {
                Debug.LogWarning("ATTENTION: AddQueue - Only valid for queue system waiting");
            }
        }

        void AddQueueAndExecute(QueueObject queue)
        {
            if (queueSystemStatus == QueueStatus.Executing)
            {
                queues.Enqueue(queue);
            }
            else
            {
                queues.Enqueue(queue);
                StartExecuteQueues();
            }
        }

        void ClearQueue()
        {
            queues.Clear();
        }

        void NextQueue()
        {
            if (queues.Count > 0)
            {
                // The dequeued step becomes current; NextQueue does nothing when the queue is
                // empty.
                currentQueue = queues.Dequeue();
                
                try
                {
                    // If QueueStart throws, the step is marked completed and still listened to,
                    // so Update moves on to the next step.
                    currentQueue.QueueStart();
                    StartListen();
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.Message);
                    StartListen();
                    currentQueue.QueueCompleted();
                }
            }
        }

        void StartListen()
        {
            waitingTime = 0;
            isListen = true;
        }

        private void Update()
        {
            // Nothing is polled between one step finishing and the next one starting.
            if (!isListen) return;

            // Listen to the Queue
            if (currentQueue.Status != QueueStatus.Completed)
            {
                waitingTime += Time.deltaTime;
                if (waitingTime >= timeOut)
                {
                    // After each full second without completion, the step is dropped only if its
                    // object is gone or inactive. Otherwise the wait restarts and polling
                    // continues.
                    if (currentQueue == null || !currentQueue.gameObject.activeSelf)
                    {
                        OnQueueCompleted();
                    }
                    else
                    {
                        waitingTime = 0;
                    }
                }

            }
            else
            {
                OnQueueCompleted();
            }
        }

        void OnQueueCompleted()
        {
            Debug.Log("Single queue completed");
            isListen = false;
            // Either starts the next step or returns to Waiting, which allows AddQueue again.
            if (queues.Count > 0)
            {
                NextQueue();
            }
            else
            {
                queueSystemStatus = QueueStatus.Waiting;
                currentQueue = null;
                Debug.Log("Queues all completed");
            }
        }

        protected bool CheckExistenceInQueue(Type t)
        {
            if (currentQueue != null)
            {
                // Exact type match, so a subclass of t does not count.
                if (currentQueue.GetType() == t)
                {
                    return true;
                }
            }
            foreach (QueueObject queue in queues)
            {
                if (queue.GetType() == t) return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Step that runs its actions synchronously inside QueueStart and marks itself Completed at
    /// once, so the runner moves on in the next Update.
    /// </summary>
    public class SimpleQueue : QueueObject
    {
        private event MethodVoid executeActions;

        public SimpleQueue(MethodVoid action)
        {
            executeActions += action;
        }

        public override void QueueStart()
        {
            status = QueueStatus.Executing;
            // With no action the step still completes.
            if (executeActions != null) executeActions();
            QueueCompleted();
        }

        public override void QueueCompleted()
        {
            status = QueueStatus.Completed;
        }
    }
}
