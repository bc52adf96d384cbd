/// <summary>
/// Which notice a NoticeHead shows; NoticeController keys its heads by it. Child is a head that
/// only follows another.
/// </summary>
public enum NoticeType
{
    Child,
    Achievement,
    Hero,
    Skill
}
