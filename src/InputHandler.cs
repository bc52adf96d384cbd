/*
 * Turns pointer events on a full-screen UI image into attacks. A press fires TapAttack. A drag
 * that moves fast enough fires Slash, limited to about fifteen per second. Releasing clears the
 * hold flags. The static IsHold lets other code see whether a pointer is down, and IsAutoTap turns
 * drag slashes off. HitRaycast is a separate helper that collects any coin colliders under the
 * pointer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class InputHandler : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IDragHandler, IPointerClickHandler {
    const float minEffectiveSlashDistance = 2f;
    /// <summary>
    /// Screen pixels the pointer must move within one drag event before it counts as a slash, so
    /// slow drags never slash.
    /// </summary>
    private const float minDragDelta = 10f;

	Vector3 pressPosition = Vector3.zero;
	GameObject slashEffect;

	static bool isHold;

    public static bool IsAutoTap = false;

    public static bool IsHold {
		get { return isHold; }
	}

	bool isDetectJump;

	bool isDrag;
	float slashTime;

    protected List<Vector3> gestureSample;
    protected float slashStartTime;

    private void Start()
    {
        // The Image is enabled so the event system has a graphic to raycast against; without it,
        // none of the pointer handlers receive events.
        gameObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
    }
    public void OnDrag(PointerEventData eventData)
    {
        gestureSample.Add(Input.mousePosition);
        // The gap of 0.0667 s between slashes caps them at roughly fifteen per second, whatever
        // the drag event rate.
        if (eventData.delta.magnitude >= minDragDelta && !IsAutoTap && Time.realtimeSinceStartup - slashTime >= 0.0667f)
        {
            slashTime = Time.realtimeSinceStartup;
            SceneInstance<MainUIController>.Instance.Slash();
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
    }

    public void OnPointerUp(PointerEventData eventData) {
        // A stroke of three points or more, drawn within the detection time, is handed on as a gesture.
        gestureSample.Add(Input.mousePosition);
        if (gestureSample.Count >= 3 && Time.realtimeSinceStartup - slashStartTime <= GestureDetector.MaxDetectionTime)
            GestureDetector.Instance.StartAnalyze(gestureSample);
        isHold = false;
        isDrag = false;
        isDetectJump = false;
		// Restarting the slash clock on release also blocks a slash from any drag that begins
		// within 0.0667 s of letting go.
		slashTime = Time.realtimeSinceStartup;
		if (slashEffect != null)
			slashEffect.AddComponent<AutoDestroyer> ();

    }

	public void OnPointerDown(PointerEventData eventData) {
		isHold = true;
		isDetectJump = true;

		pressPosition = Input.mousePosition.ScreenToWorldPoint();
		gestureSample = new List<Vector3> { Input.mousePosition };
		slashStartTime = Time.realtimeSinceStartup;
		SceneInstance<MainUIController>.Instance.TapAttack ();
    }

    public void HitRaycast(bool isClick) {
        // A zero direction makes RaycastAll a point query, returning every 2D collider under the
        // pointer, not only the topmost.
        RaycastHit2D[] hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        for (int i = 0; i < hits.Length; i++) {
            if (hits[i].collider != null) {
                CoinEffect coin = hits[i].collider.GetComponent<CoinEffect>();
                if (coin != null) {
                    coin.ActiveCollect(isClick);
                }
            }
        }
    }
}
