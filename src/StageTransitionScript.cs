/*
 * Relays the stage-transition end to TransitionHandler and fills the stage name label with the
 * localized name of the current stage.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

public class StageTransitionScript : MonoBehaviour
{
    [SerializeField] private Text stageName;

    public void OnStageTransitionEnd()
    {
        TransitionHandler.Instance.OnStageTransitionEnd();
    }

    public void SetStageName()
    {
        stageName.text = Localization.Get(DataCenter.Instance.CurrentStage.Data.StageName);
    }
}
