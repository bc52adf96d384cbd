/*
 * Shows or hides a notice marker under this transform. On the first show it instantiates the
 * prefab under Prefab/Effect named after spriteType, and afterwards it toggles that same instance.
 */
using CalviNor.Element;
using UnityEngine;
using UnityEngine.UI;

public class NoticeIcon : MonoBehaviour
{
    [SerializeField]
    protected IconSprite spriteType;

    protected GameObject iconObject;

    protected bool currentStatus;

    public bool CurrentStatus
    {
        get
        {
            return currentStatus;
        }
    }

    public enum IconSprite
    {
        New,
        Alert
    }

    public void SetStatus(bool isShow)
    {
        // Repeated calls with the same status do nothing; currentStatus starts false, so an
        // initial hide creates nothing.
        if (currentStatus != isShow)
        {
            if (isShow)
            {
                if ((bool)iconObject)
                {
                    iconObject.SetActive(true);
                }
                else
                {
                    iconObject = (Resources.Load("Prefab/Effect/" + spriteType.ToString()) as GameObject).ToInstantiate(base.transform);
                    // Centres the new marker on this object.
                    iconObject.transform.localPosition = Vector3.zero;
                }
            }
            else if ((bool)iconObject)
            {
                iconObject.SetActive(false);
            }
        }
        currentStatus = isShow;
    }
}
