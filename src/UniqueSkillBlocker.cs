/*
 * Fades a black sprite in and out along fadeCurve over a countdown and invokes Callback when it
 * closes. Show with a callback swaps in that single listener and starts the base countdown. Each
 * frame, CountingUpdate maps the elapsed fraction to an alpha value. On expiry the base Close
 * calls HideBlocker, which clears the sprite and fires Callback.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(SpriteRenderer))]
public class UniqueSkillBlocker : TimeoutBlocker
{
    public static UniqueSkillBlocker Instance;

    public UnityEvent Callback;

    protected SpriteRenderer blockerSprite;

    [SerializeField]
    protected AnimationCurve fadeCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.3f, 1f), new Keyframe(1f, 0f));
    public SpriteRenderer BlockerSprite
    {
        get
        {
            if (blockerSprite == null)
                blockerSprite = this.GetComponent<SpriteRenderer>();
            return blockerSprite;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    public void Show (UnityAction callback, float timeout)
    {
        Callback.RemoveAllListeners();
        Callback.AddListener(callback);
        Show(timeout);
    }

    protected override void ShowBlocker()
    {
        BlockerSprite.color = new Color(0f, 0f, 0f, 0f);
    }

    protected override void CountingUpdate()
    {
        base.CountingUpdate();

        // Example: a timeout of 2 with 1.4 left gives 1 - 0.7 = 0.3, the curve's peak alpha of 1.
        BlockerSprite.color = new Color(0f, 0f, 0f, fadeCurve.Evaluate(1 - timeout / timeoutDuration));
    }

    protected override void HideBlocker()
    {
        BlockerSprite.color = new Color(0f, 0f, 0f, 0f);

        if (Callback != null)
        {
            Callback.Invoke();  
        }
    }

    public void ResetTimeout(float timeout)
    {
        this.timeout = timeout;
    }  
}
