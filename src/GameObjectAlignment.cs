/*
 * Places the object at a screen edge or at 0 on each axis, using the main camera's world point for
 * the screen's bottom-left corner at depth 5, then adds offset.
 */
using UnityEngine;
using CalviNor;
public class GameObjectAlignment : MonoBehaviour {
	public int alignH;
	public int alignV;
	public Vector3 offset = new Vector3(0, 0, 0);
	void Awake () {
		SetAlign (alignH, alignV);
	}

	public void SetAlign(Horizontal h, Vertical v)
	{
		SetAlign ((int)h, (int)v);
	}

	public void SetAlign(int h, int v)
	{
		Vector3 screenBorder = Camera.main.ScreenToWorldPoint (new Vector3 (0,0, 5));
		Vector3 pos = transform.position;
		switch ((Horizontal)h) {
		case Horizontal.Left:
			pos.x = screenBorder.x;
			break;

		case Horizontal.Right:
			// Uses the negated corner x, which mirrors the left edge across x = 0.
			pos.x = -screenBorder.x;
			break;
		case Horizontal.None:
			pos.x = 0;
			break;

		}

		switch ((Vertical)v) {
		case Vertical.Bottom:
			pos.y = screenBorder.y;
			break;

		case Vertical.Top:
			pos.y = -screenBorder.y;
			break;

		case Vertical.None:
			pos.y = 0;
			break;
		}
		transform.position = pos + offset;
	}
}
