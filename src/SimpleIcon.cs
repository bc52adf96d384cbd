/*
 * Displays an icon with a lock overlay. SetLock shows or hides the overlay based on saved progress
 * for the id and type set on the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleIcon : MonoBehaviour {
	
    private int id = -1;
    private string type = "default";

    public int Id { get { return id; } set { id = value; } }
    public string Type { get { return type; } set { type = value; } }

    [SerializeField]
    protected Image iconImage;

    [SerializeField]
    protected Image childImage;

    public virtual void SetIconImage(Sprite newImage)
    {
        iconImage.sprite = newImage;
    }

    public void SetLockImage(Sprite newImage)
    {
        childImage.sprite = newImage;
    }

    /// <summary>
    /// For the master, artifact and weapon types, the overlay shows while the saved level is 0 or
    /// below and hides once it is above 0. Any other type, including the default, leaves the
    /// overlay as it was.
    /// </summary>
    public void SetLock()
    {
        switch (type)
        {
            case "master":
                if (GameSave.GetHeroLevel(id) > 0)
                {
                    childImage.enabled = false;
                }
                else
                {
                    childImage.enabled = true;
                }
                break;

            case "artifact":
                if (GameSave.GetArtifactLevel(id) >0)
                {
                    childImage.enabled = false;
                }
                else
                {
                    childImage.enabled = true;
                }
                break;

            case "weapon":
                if (GameSave.GetWeaponLevel(id) > 0)
                {
                    childImage.enabled = false;
                }
                else
                {
                    childImage.enabled = true;
					childImage.rectTransform.offsetMin = new Vector2(0, 0);
					childImage.rectTransform.offsetMax = new Vector2(0, 0);
                }
                break;
        }

        // These offsets apply after every branch and stretch the overlay 1 unit past its anchors
        // on each side.
        childImage.rectTransform.offsetMin = new Vector2(-1, -1);
        childImage.rectTransform.offsetMax = new Vector2(1, 1);
    }

}
