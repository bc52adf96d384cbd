/*
 * Picks the frame sprite for the level reached by this icon's weapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponIcon : SimpleIcon
{
    [SerializeField]
    protected Image frameImage;

    protected void SetFrame()
    {
        // Scans from the highest threshold down. With thresholds 0, 10 and 20, a level of 15 takes
        // EvolveLevelFrame[1], a match at index 0 alone gives "weapon_frame", and a level below
        // every threshold leaves the sprite unchanged.
        for (int i = GameSetting.EvolveLevel.Length - 1; i >= 0; i--)
        {
            if (GameSave.GetWeaponLevel(Id) >= GameSetting.EvolveLevel[i])
            {
                if (i == 0)
                {
                    frameImage.sprite = Resources.Load<SpriteReference>("ImageDic/WeaponImages").GetSpriteByName("weapon_frame");
                }
                else
                {
                    frameImage.sprite = Resources.Load<SpriteReference>("ImageDic/WeaponImages").GetSpriteByName(GameSetting.EvolveLevelFrame[i]);
                    break;
                }
            }
        }
    }
}
