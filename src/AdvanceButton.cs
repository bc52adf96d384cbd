/*
 * Button that also raises UnityEvents carrying itself for click, down, up, enter and exit. It can
 * drop the click event after a long press. When the timeout checker is on, pointer-down starts a
 * timer that Update advances. If the timer reaches timeoutDuration before the click arrives, that
 * click's event is skipped. It can also switch its ImageSetter between normal and deactivated
 * looks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class AdvanceButton : Button {
    [System.Serializable]
	public class AdvanceButtonEvent : UnityEvent<AdvanceButton> { }

    public string OnClickSound {
        get { return onClickSound; }
        set { onClickSound = value; }
    }

    public AdvanceButtonEvent OnPointerClickEvent
    {
        get { return onPointerClickEvent; }
        set { onPointerClickEvent = value; }
    }

    public AdvanceButtonEvent OnPointerDownEvent {
        get {
            return onPointerDownEvent;
        }

        set {
            onPointerDownEvent = value;
        }
    }

    public AdvanceButtonEvent OnPointerUpEvent {
        get {
            return onPointerUpEvent;
        }

        set {
            onPointerUpEvent = value;
        }
    }

    public AdvanceButtonEvent OnPointerEnterEvent {
        get {
            return onPointerEnterEvent;
        }

        set {
            onPointerEnterEvent = value;
        }
    }

    public AdvanceButtonEvent OnPointerExitEvent {
        get {
            return onPointerExitEvent;
        }

        set {
            onPointerExitEvent = value;
        }
    }

    [SerializeField]
    private string onClickSound;
    [SerializeField]
    protected bool isTimeoutChecker;
    [SerializeField]
    protected float timeoutDuration = 1;
    [SerializeField]
    private AdvanceButtonEvent onPointerClickEvent = new AdvanceButtonEvent();
    [SerializeField]
    private AdvanceButtonEvent onPointerDownEvent = new AdvanceButtonEvent();
    [SerializeField]
    private AdvanceButtonEvent onPointerUpEvent = new AdvanceButtonEvent();
    [SerializeField]
    private AdvanceButtonEvent onPointerEnterEvent = new AdvanceButtonEvent();
    [SerializeField]
    private AdvanceButtonEvent onPointerExitEvent = new AdvanceButtonEvent();

    protected bool countingDown;
    protected bool isTimeout;
    protected float count;
    protected ImageSetter imageSetter;
    public override void OnPointerClick(PointerEventData eventData)
    {
        // The base Button onClick still fires. Only OnPointerClickEvent is gated by the timeout.
        base.OnPointerClick(eventData);
        // isTimeout is reset only when a new press starts, so with the checker off it stays false
        // and every click event fires. For example, with a 1 s timeout, releasing after 0.5 s
        // fires the event, while holding for 1.2 s skips it.
        if (!isTimeout) {
            OnPointerClickEvent.Invoke(this);
        }
        countingDown = false;
    }

    public override void OnPointerDown(PointerEventData eventData) {
        base.OnPointerDown(eventData);
        OnPointerDownEvent.Invoke(this);
        if (isTimeoutChecker && OnPointerClickEvent != null)
        {
            StartTimeoutChecker();
        }
    }

    public override void OnPointerUp(PointerEventData eventData) {
        base.OnPointerUp(eventData);
        OnPointerUpEvent.Invoke(this);
    }

    public override void OnPointerEnter(PointerEventData eventData) {
        base.OnPointerEnter(eventData);
        OnPointerEnterEvent.Invoke(this);
    }

    public override void OnPointerExit(PointerEventData eventData) {
        base.OnPointerExit(eventData);
        OnPointerExitEvent.Invoke(this);
    }

    protected void StartTimeoutChecker() {
        isTimeout = false;
        count = 0;
        countingDown = true;
    }

    protected void Update() {
        if (isTimeoutChecker && countingDown)
        {
            // Time is added while it is below the limit, and the first frame at or past the limit
            // marks the press as timed out.
            if (count < timeoutDuration)
            {
                count += Time.deltaTime;
            }
            else
            {
                countingDown = false;
                isTimeout = true;
            }
        }
    }

   public virtual void SetApparenceActive(bool isActive){
        // The ImageSetter is looked up once and cached. A missing component is only logged.
        if (imageSetter == null)
        {
            imageSetter = gameObject.GetComponent<ImageSetter>();
        }
        if(imageSetter != null)
        {
            if (isActive)
            {
                imageSetter.SetStatus(ButtonStatus.Normal);
            } else
            {
                imageSetter.SetStatus(ButtonStatus.Deactive);
            }
        } else {
            Debug.Log("Cant find ImageSetter");
        }
   }
}
