/*
 * Notice root that registers itself with NoticeController under its NoticeType in Awake and
 * forwards show and hide calls to its NoticeIcon.
 */
using UnityEngine;

[RequireComponent(typeof(NoticeIcon))]
public class NoticeHead : MonoBehaviour
{
    [SerializeField]
    protected NoticeIcon notice;

    [SerializeField]
    protected NoticeType type = NoticeType.Child;

    public NoticeType NoticeType
    {
        get
        {
            return type;
        }
    }

    private void Awake()
    {
        SceneInstance<NoticeController>.Instance.AddNoticeHead(this);
    }

    public void SetStatus(bool isShow)
    {
        notice.SetStatus(isShow);
    }
}
