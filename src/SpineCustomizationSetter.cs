/*
 * Applies CustomizationData slot assignments to a Spine skeleton. Attachments can be chosen by a
 * single customization Id or by a Mark within this component's heroId; both routes look the data
 * up in DataCenter, call the params overload, and do nothing when the key is missing.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using CalviNor;

[RequireComponent(typeof(SkeletonRenderer))]
public class SpineCustomizationSetter:MonoBehaviour
{
    [SerializeField]
    protected SkeletonRenderer skeleton;
    [SerializeField]
    protected int heroId;

    public SkeletonRenderer Skeleton
    {
        get
        {
            return skeleton;
        }
    }

    public void SetSkeletonRenderer(SkeletonRenderer skeletonRenderer)
    {
        this.skeleton = skeletonRenderer;
    }

    public void SetAttachment(int id)
    {
        if(DataCenter.CustomizationDic.ContainsKey(id))
        {
            SetAttachment(new CustomizationData[] { DataCenter.CustomizationDic[id] });
        }
    }

    public void SetAttachment(string mark)
    {
        if(DataCenter.HeroCustomizationListDic.ContainsKey(heroId) &&
            DataCenter.HeroCustomizationListDic[heroId].ContainsKey(mark))
        {
            SetAttachment(DataCenter.HeroCustomizationListDic[heroId][mark].ToArray());
        }
    }

    /// <summary>
    /// Sets the attachment.
    /// </summary>
    /// <param name="list">Parameter list.</param>
    public void SetAttachment(params CustomizationData[] list)
    {
        foreach (var item in list)
        {
            try
            {
                // The name "empty" clears the slot instead of naming an attachment.
                if(item.AttachmentName == "empty")
                {
                    skeleton.skeleton.SetAttachment(item.SlotName, null);
                }
                else
                {
                    skeleton.skeleton.SetAttachment(item.SlotName, item.AttachmentName);
                }
                
            }
            catch(System.Exception ex)
            {
                // Each item has its own try, so a failing slot is logged and the rest are still
                // applied.
                Debug.Log(ex.Message);
            }
        }
        // Calling LateUpdate directly refreshes the rendered skeleton now rather than at the
        // renderer's own next update.
        skeleton.LateUpdate();
    }
}
