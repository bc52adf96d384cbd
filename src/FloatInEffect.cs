/*
 * Floats a text label along a straight path over a set duration while a curve drives its alpha,
 * then deactivates it. Each Play variant sets the text, font size and path and resets count, which
 * restarts the motion in Update. None of them reactivate the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatInEffect : MonoBehaviour {

	[SerializeField]private Text textBox;
	[SerializeField]private Vector3 fromPosition;
	[SerializeField]private Vector3 toPosition;
	[SerializeField]private float duration;
	[SerializeField]private AnimationCurve curve = new AnimationCurve (new Keyframe (1f, 1f), new Keyframe(0f, 0f));

	[SerializeField]private float leftRandom = 0.1f;
	[SerializeField]private float rightRandom = 0.1f;
	private Color cachedColor;
	private float count;
	private float progress;

	private Vector3 temFrom;
	private Vector3 temTo;

	public void Play(string text, Vector3 from, Vector3 to, int fontSize)
	{
		this.textBox.text = text;
		this.textBox.fontSize = fontSize;
		count = 0;
		temFrom = from;
		temTo = to;
		// Caching the color here keeps the label's current tint, so Update only changes its alpha.
		cachedColor = textBox.color;
	}

	public void SetPath(Vector3 f, Vector3 t)
	{
		this.fromPosition = f;
		this.toPosition = t;
	}

	public void Play(string text, bool isLarger)
	{
		textBox.text = text;
		// The offset applies only to the normal size: with an offset of 4, larger text is 40 and
		// normal text is 34.
		textBox.fontSize = isLarger ? 40 : 30 + CalviNor.Localization.instance.CurrentFontSizeOffset;
		count = 0;
		// The same horizontal jitter moves both ends, so the path shifts sideways without tilting.
		Vector3 random = new Vector3(UnityEngine.Random.Range(-leftRandom, rightRandom), 0);
		temFrom = fromPosition + random;
		temTo = toPosition + random;
		cachedColor = textBox.color;
	}

	public void PlayFrom(string text, bool isLarger, Vector3 worldPosition)
	{
		textBox.text = text;
		textBox.fontSize = isLarger ? 40 : 30 + CalviNor.Localization.instance.CurrentFontSizeOffset;
		count = 0;
		temFrom = worldPosition;
		// Keeps the serialized path's direction and length but starts it at the given point.
		temTo = temFrom + (toPosition - fromPosition);
		cachedColor = textBox.color;
	}

	void End()
	{
		count = 0;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if(count < duration)
		{
			count += Time.deltaTime;
			progress = count/duration;
			transform.position = Vector3.Lerp(temFrom, temTo, progress);
			cachedColor.a = curve.Evaluate(progress);
			textBox.color = cachedColor;
			if(count >= duration)
			{
				End();
			}
		}
	}
}
