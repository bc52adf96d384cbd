/*
 * Drives a strip of stage icons that slides along by one slot when the stage changes. Start caches
 * each frame's position and scale. ShiftStage then starts an animation in Update that eases each
 * frame toward its predecessor's cached spot. At the end, Shift rotates the frame and icon arrays
 * so the first entry goes last, every frame snaps back to its cached slot, and UpdateStageIcons
 * refills numbers and previews. Shift walks icons with the frames' length, so icons needs at least
 * as many entries as frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageProgress : SceneInstance<StageProgress>
{
    /// <summary>
    /// The first icon shows the round two before the given one, so icon index 2 is the given round;
    /// SetStageStatus also targets index 2.
    /// </summary>
    const int offset = -2;

    static SpriteReference sprites;
    /// <summary>
    /// Loaded once and kept in a static field shared by all instances. If the load returns null, it
    /// is tried again on the next access.
    /// </summary>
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

	[SerializeField]
	float shiftDuration = 1f;

    Vector3[] positions;
    Vector3[] scales;

    int frameCount;
    int currentStage;

    bool isPlaying;
    float progress;

    #region monobehaviour
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // The cached positions and scales are the fixed slots that Update animates between and
        // snaps back to.
        frameCount = frames.Length;
        positions = new Vector3[frameCount];
        scales = new Vector3[frameCount];

        for (int i = 0; i < frames.Length; i++)
        {
            positions[i] = frames[i].position;
            scales[i] = frames[i].localScale;
        }
    }
    #endregion

    public void UpdateStageIcons(int roundNo)
    {
        // Turns the 1-based round into a 0-based one. For round 7, icon 0 gets roundOfStage 4 and
        // shows 5, and icon 2 gets 6 and shows 7.
        roundNo--;

        int maxStages = DataCenter.StageList.Count;
        int iconBgIndex, iconBgStage, i, roundOfStage;
        for (i = 0; i < icons.Length; i++)
        {
            roundOfStage = roundNo + offset + i;
            icons[i].Show(true);
            icons[i].SetIcon(roundOfStage + 1, i==2);

            // For the earliest rounds, leading slots go negative. Round 1 gives icons 0 and 1 the
            // values -2 and -1, so they get a transparent preview and a blank number.
            if (roundOfStage < 0)
            {
                icons[i].StagePreview.sprite = Sprites.GetSpriteByName("Image_Pixel_Transparent");
            }
            else
            {
                // Each stage spans five rounds. For roundOfStage 12, the stage index is 2
                // (wrapping modulo the list count) and the preview is icon_{background}_3.
                iconBgIndex = DataCenter.StageList[(roundOfStage / 5) % maxStages].BackgroundIndex;
                iconBgStage = (roundOfStage % 5) + 1;
                icons[i].StagePreview.sprite = Sprites.GetSpriteByName(string.Format("icon_{0}_{1}", iconBgIndex, iconBgStage));
            }
        }
    }

    public void SetStageStatus(bool isInBoss)
    {
        icons[2].SetBossFight(isInBoss);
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
                // Progress reaches 1 after shiftDuration seconds. An overshoot on the last step
                // does no harm because Vector3.Lerp clamps its factor.
                progress += Time.deltaTime / shiftDuration;
                // Frame 0 stays in place. Shift moves it to the end once the slide finishes.
                for (int i = frameCount - 1; i > 0; i--)
                {
                    frames[i].position = Vector3.Lerp(positions[i], positions[i - 1], progress);
                    frames[i].localScale = Vector3.Lerp(scales[i], scales[i - 1], progress);
                }
            }
            else
            {
                // Shift runs before the snap so each rotated frame takes the next slot's cached
                // place, and the old first frame jumps to the last slot.
                isPlaying = false;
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


    /// <summary>
    /// This is a left rotation of both arrays: frames [A,B,C] become [B,C,A].
    /// </summary>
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
}
