/*
 * Test screen for gesture recognition. Pointer down starts a new sample list, and drags add screen
 * points and move a slash trail effect. Pointer up sends the samples to the gesture detector,
 * whose recognized shape is shown by ShowResult, and pressing C clears the text and the drawn
 * points.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using System.Collections.Generic;
using CalviNor;

public class TestPointInput : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IDragHandler {
	[SerializeField]
	protected Text resultText;

	protected List<Vector3> gestureSample;

	protected GameObject slashEffect;

	protected bool isDrag;

	void OnEnable () {
		GestureDetector.OnGestureRecognizeEnd += ShowResult;
	}

	void OnDisable () {
		GestureDetector.OnGestureRecognizeEnd -= ShowResult;
	}
	#region IDragHandler implementation
	public void OnDrag (PointerEventData eventData)
	{
		// gestureSample is created in OnPointerDown, which has to run before any drag.
		gestureSample.Add (Input.mousePosition);

		Vector3 effectPosition = Input.mousePosition.ScreenToWorldPoint ();

		// The trail effect is created once per drag, on the first drag event, and put on the Top
		// sorting layer.
		if (!isDrag) {
			isDrag = true;
			slashEffect = (Resources.Load ("Prefab/Effect/Slash_Effect_b") as GameObject).ToInstantiate (transform);
			slashEffect.GetComponent<TrailRenderer> ().sortingLayerName = "Top";
		}

		if (slashEffect != null) {
			slashEffect.transform.position = effectPosition;
		}

	}
	#endregion
	#region IPointerUpHandler implementation
	public void OnPointerUp (PointerEventData eventData)
	{
		gestureSample.Add (Input.mousePosition);

		// At least three points are needed before the filtered shape is printed and the raw
		// samples are analysed.
		if (gestureSample.Count >= 3) {
			List<Vector3> filtedPoints =  GestureDetector.Instance.DefaultPointFilter (gestureSample);
			PointPrinter.Instance.PrintShape (filtedPoints, true);
			GestureDetector.Instance.StartAnalyze(gestureSample);
		}

		if (slashEffect != null) {
			// When the drag ends, the trail gets an AutoDestroyer, which removes it after that
			// component's default half second.
			slashEffect.AddComponent<AutoDestroyer> ();
		}
		isDrag = false;
	}
	#endregion
	#region IPointerDownHandler implementation
	public void OnPointerDown (PointerEventData eventData)
	{
		resultText.text = "Detecting";
		gestureSample = new List<Vector3> ();
		gestureSample.Add (Input.mousePosition);
	}
	#endregion

	public void ShowResult (GestureShape result) {
		resultText.text = result.ToString ();
	}

	public void Clear () {
		resultText.text = "-";
		PointPrinter.Instance.Clear ();
	}

	void OnGUI () {
		if(Input.GetKeyUp(KeyCode.C)) {
			Clear ();
		}
	}
}
