using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

/// <summary>
/// Dispatches events by name to registered listeners.
/// </summary>
public class EventManager : MonoBehaviour
{
    protected Dictionary<string, ListenEvent> eventDictionary;

    protected static EventManager eventManager;
    private static System.Object thisLock = new System.Object();

    /// <summary>
    /// Singleton pattern. It searches for the game object if it's not exist, than create new game object to instantiate it.
    /// </summary>
    /// <value>The instance.</value>
    public static EventManager instance
    {
        get
        {
            if (!eventManager)
            {
                // An existing EventManager in the scene is reused before a new object is created,
                // so only one dictionary is ever in use.
                eventManager = FindObjectOfType(typeof(EventManager)) as EventManager;
                if (!eventManager)
                {
                    lock (thisLock)
                    {
                        GameObject eventObject = new GameObject("EventManage");
                        eventManager = eventObject.AddComponent<EventManager>();
                    }
                }
                // Init runs on every first lookup, including for a component found in the scene,
                // so eventDictionary is never null after this getter.
                eventManager.Init();
            }
            return eventManager;
        }
    }

    /// <summary>
    /// Init the specified eventManager.
    /// </summary>
    protected virtual void Init()
    {
        if (null == eventDictionary)
        {
            eventDictionary = new Dictionary<string, ListenEvent>();
        }
    }

    /// <summary>
    /// Start the specified listening process.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="listener">Listener.</param>
    public static void StartListening(string eventName, UnityAction<object> listener)
    {
        ListenEvent thisEvent = null;
        // The first listener for a name creates its ListenEvent; later listeners for that name are
        // added to the same event.
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.AddListener(listener);
        }
        else
        {
            thisEvent = new ListenEvent();
            thisEvent.AddListener(listener);
            instance.eventDictionary.Add(eventName, thisEvent);
        }
    }

    /// <summary>
    /// Stop the specified listening process.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="listener">Listener.</param>
    public static void StopListening(string eventName, UnityAction<object> listener)
    {
        // Stopping never creates the manager, so listeners removed during scene teardown don't
        // spawn a new EventManager object.
        if (eventManager == null) return;
        ListenEvent thisEvent = null;
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    /// <summary>
    /// Triggers the event.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="message">Message.</param>
	public static void TriggerEvent(string eventName, object message)
    {
        ListenEvent thisEvent = null;
        // Triggering a name with no listeners is a no-op rather than an error.
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.Invoke(message);
        }
    }


    /// <summary>
    /// Triggers the event.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    public static void TriggerEvent(string eventName)
    {
        TriggerEvent(eventName, null);
    }
}
