/*
 * Shows an achievement's tier as a row of star images plus a progress text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementProgressBar : MonoBehaviour {
    [SerializeField]
    private Image[] starProgress;

    [SerializeField]
    private Text progress;

    public void SetProgress(int level, string decription) {
        int i = 0;
        // The loop index carries over into the second loop. The first `level` stars get
        // icon_star_2 and the rest get icon_star_1, so level 2 across five stars gives two of one
        // and three of the other. A level above the array length fills every star, and a level of
        // zero or less fills none.
        for(; i < level && i < starProgress.Length; ++i) {
            starProgress[i].sprite = AchievementTableView.Sprites.GetSpriteByName("icon_star_2");
        }
        for(; i < starProgress.Length; ++i) {
            starProgress[i].sprite = AchievementTableView.Sprites.GetSpriteByName("icon_star_1");
        }
        progress.text = decription;
    }
}
