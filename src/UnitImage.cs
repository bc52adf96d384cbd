/*
 * Displays the sprite for a Currency value on the attached Image. The sprite is looked up by the
 * value's name in a SpriteReference that is loaded once from Resources and shared by every
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UnitImage : MonoBehaviour {

	public Currency Unit;

	public static SpriteReference UnitSprite
	{
		get {
			if (_unitSprite == null)
			{
				_unitSprite = (Resources.Load ("Unit/UnitSprites") as GameObject).GetComponent<SpriteReference>();
			}
			return _unitSprite;
		}
	}

	private static SpriteReference _unitSprite;

	[SerializeField]
	protected Image target;

	/// <summary>
	/// Gets the image.
	/// </summary>
	/// <value>The image.</value>
	public Image Target { 
		get {
			if (target == null)
			{
				target = GetComponent<Image>();
			}
			return target;
		}
	}

	/// <summary>
	/// Sets the unit.
	/// </summary>
	/// <param name="unit">Unit.</param>
	public void SetUnit(Currency unit)
	{
		Unit = unit;
		UpdateUnitImage();
	}

	/// <summary>
	/// Updates the unit image.
	/// </summary>
	public void UpdateUnitImage()
	{
		// If no sprite has the Currency's name, the current sprite stays in place. A sprite that
		// is found also resizes the Image to its native size.
		Sprite temp = UnitSprite.GetSpriteByName (Unit.ToString());
		if (temp) {

			Target.sprite = temp;
			Target.SetNativeSize ();

		} else {
			Debug.Log ("Cannot find unit image.");
		}
	}
		
}
