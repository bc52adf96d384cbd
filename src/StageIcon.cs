/*
 * A UI stage icon: it shows a stage number, exposes its preview, frame and count images for other
 * components to set, and colours the number to mark a boss fight.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageIcon : MonoBehaviour
{
    [SerializeField]
    protected Text stageNumber;
    [SerializeField]
    protected Image stagePreview;
    [SerializeField]
    protected Image stageFrame;
    [SerializeField]
    protected Image stageCount;


    //この色をアカモード　#FFC500

    Color32 deactivatedColor = new Color32 (0x60, 0x60, 0x60, 0xff);
    Color32 activatedColor = new Color32 (0xff, 0xc5, 0x00, 0xff);

    #region Properties
    public Image StagePreview { get { return stagePreview; } }
    public Image StageFrame { get { return stageFrame; } }
    public Image StageCount { get { return stageCount; } }
    #endregion

    public void SetIcon(int stage, bool isNext)
    {
        // Numbers outside 1 to 3500 leave the label blank. For example, stage 0 or -1 (a slot
        // before the first round) shows no number.
        if (stage > 0 && stage <= 3500)
        {
            stageNumber.text = stage.ToString();
        }
        else
        {
            stageNumber.text = string.Empty;
        }
    }

	public void Show(bool isShow){
	}

    public void SetBossFight(bool inBossFight)
    {
        // Only the number's colour changes here. Callers swap frames and images themselves.
        stageNumber.color = inBossFight ? activatedColor : deactivatedColor; 
    }

    public void setFontSize(int newSize){
      stageNumber.fontSize = newSize;
    }
}
