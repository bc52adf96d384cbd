/*
 * Spawns a collectible event drop as a child of this object and launches it with a random push of
 * -1 to 1 sideways and 3 to 5 upward; other code reaches it through a static instance set in
 * Awake.
 */
using UnityEngine;

public class EventCurrencyController : MonoBehaviour {

    public static EventCurrencyController Instance;

    [SerializeField]
    private GameObject dropCurrency;
    private GameObject droppedCurrency;

    private void Awake()
    {
        Instance = this;
    }

    public void CreateEgg()
    {
        droppedCurrency = dropCurrency.ToInstantiate(transform);
        droppedCurrency.GetComponent<EventCurrencyEffect>().DropEgg(transform.position, new Vector2(Random.Range(-1f,1f), Random.Range(3f,5f)));
    }
}
