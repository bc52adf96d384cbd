// Stand-ins for UnityEngine.EventSystems.PointerEventData and EventSystem: what a tap or a drag tells its handlers.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }

        /// <summary>Screen position of the pointer.</summary>
        public Vector2 position { get; set; }

        /// <summary>Movement of the pointer since the last event, in pixels.</summary>
        public Vector2 delta { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
    }
}
