/*
 * A sliding stage strip with the same cached-slot animation, array rotation and preview refresh as
 * StageProgress, plus a current and a next icon. Start caches frames and fills icons for the
 * current round. SetNextStageIcon hands the large font to the next icon and restyles frames by
 * matching names of the form Icon_N, and SetStageStatus and UpdateContent act on the next and
 * current icons. Those two fields hold icon objects rather than slots, so they follow the icons as
 * Shift rotates the array.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopProgress : SceneInstance<TopProgress>
{
    const int offset = -2;
    
    static SpriteReference sprites;
    public static SpriteReference Sprites
    {
        get
        { 
            if (sprites == null)
            {
                sprites = Resources.Load<SpriteReference>("ImageDic/StageIcons");
            }
            return sprites;
        }
    }

    [SerializeField] Transform[] frames;
    [SerializeField] StageIcon[] icons;
    [SerializeField] Sprite activatedFrame;
    [SerializeField] Sprite deactivatedFrame;

    [SerializeField]
    float shiftDuration = 1f;

    Vector3[] positions;
    Vector3[] scales;

    int frameCount;
    int currentStage;
    /// <summary>
    /// With offset -2, slot 2 shows the given round and slot 3 the one after it. Later, this number
    /// is matched against icon names instead of array indices.
    /// </summary>
    int nextStageIconNumber = 3;
    StageIcon nextStageIcon, currentStageIcon;
    int currentStageFontSize = 25;
    int otherStageFontSize = 20;

    bool isPlaying;
    float progress;

    #region monobehaviour
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        frameCount = frames.Length;
        positions = new Vector3[frameCount];
        scales = new Vector3[frameCount];

        for (int i = 0; i < frames.Length; i++)
        {
            positions[i] = frames[i].position;
            scales[i] = frames[i].localScale;
        }

        // Needs at least four icons for these lookups.
        currentStageIcon = icons[nextStageIconNumber - 1];
        nextStageIcon = icons [nextStageIconNumber];
        UpdateStageIcons(DataCenter.Instance.CurrentStage.CurrentRound);
    }
    #endregion

    public void UpdateStageIcons(int roundNo)
    {
        roundNo--;

        int maxStages = DataCenter.StageList.Count;
        int iconBgIndex, iconBgStage, i, roundOfStage;
        for (i = 0; i < icons.Length; i++)
        {
            roundOfStage = roundNo + offset + i;
            icons[i].Show(true);
            icons[i].SetIcon(roundOfStage + 1, i==nextStageIconNumber);

            if (roundOfStage < 0)
            {
                // Rounds before the first use a fixed preview sprite.
                icons[i].StagePreview.sprite = Sprites.GetSpriteByName("icon_12_5");
            }
            else
            {
                iconBgIndex = DataCenter.StageList[(roundOfStage / 5) % maxStages].BackgroundIndex;
                iconBgStage = (roundOfStage % 5) + 1;
                icons[i].StagePreview.sprite = Sprites.GetSpriteByName(string.Format("icon_{0}_{1}", iconBgIndex, iconBgStage));
            }
        }
    }

    public void SetNextStageIcon()
    {
        Debug.Log ("stageDone fontSize: " + currentStageIcon.transform.name + ", " + otherStageFontSize);
        currentStageIcon.setFontSize (otherStageFontSize);
        currentStageIcon = nextStageIcon;
        Debug.Log ("stageNow fontSize: " + currentStageIcon.transform.name + ", " + currentStageFontSize);
        currentStageIcon.setFontSize (currentStageFontSize);

        // Wraps modulo 5 (3 → 4 → 0), so icons are expected to be named Icon_0 to Icon_4. If no
        // name matches, nextStageIcon keeps its old value.
        nextStageIconNumber = (nextStageIconNumber + 1) % 5;
        for (int i = 0; i < icons.Length; i ++) {
            if (icons[i].transform.name == "Icon_" + nextStageIconNumber) {
                icons [i].StageFrame.sprite = deactivatedFrame;
                icons [i].SetBossFight (false);
                nextStageIcon = icons [i];
            }
            // Every icon other than the name-matched next icon is marked as activated.
            if (icons[i].transform.name != "Icon_" + nextStageIconNumber) {
                icons [i].StageFrame.sprite = activatedFrame;
                icons [i].StageFrame.SetNativeSize ();
                icons [i].SetBossFight (true);
                // Fills each of these icons' count bars completely.
                icons [i].StageCount.fillAmount = 1;
                icons [i].SetBossFight (true);
            }
		}
    }

    public void SetStageStatus(bool isInBoss)
    {
        // The next icon shows the boss state through both its number colour and its frame sprite.
        nextStageIcon.SetBossFight(isInBoss);
        if (isInBoss) {
			nextStageIcon.StageFrame.sprite = activatedFrame;
		} else {
			nextStageIcon.StageFrame.sprite = deactivatedFrame;
		}
    }

    public void ShiftStage(int stage)
    {
        currentStage = stage;
        for (int i = 0; i < icons.Length; i ++) {
            icons [i].Show (false);
		}
        progress = 0f;
        isPlaying = true;
    }

    #region monobehaviour
    void Update()
    {
        if (isPlaying)
        {
            if (progress < 1f)
            {
                progress += Time.deltaTime / shiftDuration;
                // Only frames from index 1 upward move, each toward the slot before it.
                for (int i = frameCount - 1; i > 0; i--)
                {
                    frames[i].position = Vector3.Lerp(positions[i], positions[i - 1], progress);
                    frames[i].localScale = Vector3.Lerp(scales[i], scales[i - 1], progress);
                }
            }
            else
            {
                isPlaying = false;
                // Rotate first, then snap each frame to its cached slot, then refill the numbers
                // and previews.
                Shift();
                for (int i = 0; i < frameCount; i++)
                {
                    frames[i].position = positions[i];
                    frames[i].localScale = scales[i];
                }
                UpdateStageIcons(currentStage);
            }
        }
    }


    void Shift()
    {
        Transform first = frames[0];
        StageIcon second = icons[0];

        int i = 0;
        for (; i < frames.Length - 1; i++)
        {
            frames[i] = frames[i + 1];
            icons[i] = icons[i + 1];
        }
        frames[i] = first;
        icons[i] = second;
    }
    #endregion

    public void UpdateContent(string hp, float progress)
    {
        // Image.fillAmount clamps to 0 to 1, so progress is expected in that range.
        currentStageIcon.StageCount.fillAmount = progress;
    }
}
