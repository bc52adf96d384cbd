/*
 * Fills a row of skill box images with a sprite and a tint by position, and can fill every box
 * from a given position onward.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillSetter : MonoBehaviour
{
    [SerializeField]
    private Image[] skillBoxes;

    public void SetSkill(int order, Sprite skillIcon, Color32 skillColor)
    {
        // Positions past the last box are ignored. A negative order still throws.
        if (order < skillBoxes.Length)
        {
            skillBoxes[order].sprite = skillIcon;
            skillBoxes[order].color = skillColor;
        }
    }

    public void SetRemain(int order, Sprite skillIcon, Color32 skillColor)
    {
        // For example, order 2 with 5 boxes fills boxes 2, 3 and 4, often used to mark the
        // remaining slots as empty.
        for (int i = order; i < skillBoxes.Length; i++)
        {
            SetSkill(i, skillIcon, skillColor);
        }
    }
}
