/*
 * Holds the fixed layout of the battle scene and swaps the stage background. Static helpers give
 * hero and enemy positions and tell which side a hero stands on. SetStage loads a background
 * prefab by index and shows its "bg_"+index sprite.
 */
using CalviNor;
using UnityEngine;

public class GameController : SceneInstance<GameController>
{
    /// <summary>
    /// The scale factor applied to the main hero and enemy positions.
    /// </summary>
    public const float SizeOffset = 0.7812f;

    private void Awake()
    {
        instance = this;
    }

    private static readonly Vector3[] LeftHeroPosition = new Vector3[]
    {
        new Vector3(0.45f,-3.55f,-15f), new Vector3(-0.57f,-3.55f,-15f), 
        new Vector3(-0.57f,-2.47f,-15f), new Vector3(0.45f,-2.47f,-15f),
        new Vector3(-0.57f,-1.35f,-15f), new Vector3(0.45f,-1.35f,-15f),
        new Vector3(-0.57f,-0.29f,-15f), new Vector3(0.45f,-0.29f,-15f),
        new Vector3(-0.57f,0.8f,-15f), new Vector3(0.45f,0.8f,-15f)
    };

    public static readonly Vector3 MainHeroPositionL = new Vector3(-0.81f, -0.1f, -15f);
    public static readonly Vector3 MainHeroPositionR = new Vector3(0.81f, -0.1f, -15f);

    public static readonly Vector3 MainHeroLongDistanceStandPositionL = new Vector3(-1.53f, -0.52f, -15f);
    public static readonly Vector3 MainHeroLongDistanceStandPositionR = new Vector3(1.53f, -0.52f, -15f);

    public static readonly Vector3 EnemyPosition = new Vector3(0.1536f,-1.46f, -1f);

    /// <summary>
    /// Id 0 is the main hero, placed at the scaled left position. Other ids map two at a time onto
    /// a slot in LeftHeroPosition: row = (id-1)/4, column = ((id-1)%4)/2, index = row*2 + column.
    /// For example, id 5 gives row 1, column 0 and index 2, so (-0.57, -2.47, -15). Ids 1 and 2
    /// share index 0. The ten entries cover ids 1 to 20.
    /// </summary>
    public static Vector3 GetHeroPosition(int id)
    {
        if (id == 0)
        {
            return MainHeroPositionL * SizeOffset;
        }
        int row = (id - 1) / 4;
        int column = ((id - 1) % 4 / 2);
        int index = row * 2 + column;
        Vector3 result = LeftHeroPosition[index];
        return result;
    }

    public static Vector3 GetEnemyPosition()
    {
        return EnemyPosition * SizeOffset;
    }

    [SerializeField]
    private SpriteRenderer background;

    private const string bgKey = "bg_";

    private void RefreshStageImage(SpriteReference spriteDic, int level)
    {
        background.sprite = spriteDic.GetSpriteByName(bgKey + level);
    }

    public void SetStage(int bgIndex)
    {
        SpriteReference bg = ((GameObject)Resources.Load("Prefab/BG/BG" + bgIndex)).GetComponent<SpriteReference>();
        RefreshStageImage(bg, bgIndex);
        // Unloading runs after the sprite swap so that the previous background, no longer
        // referenced, can be released.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Id 0 and odd ids are on the left; even ids other than 0 are on the right.
    /// </summary>
    public static bool IsLeft(int id)
    {
        if (id == 0)
        {
            return true;
        }
        return id % 2 != 0;
    }
}
