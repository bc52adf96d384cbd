/// <summary>
/// Holds one slot-to-attachment assignment for a hero, found by Id or Mark;
/// SpineCustomizationSetter applies it to a skeleton.
/// </summary>
public class CustomizationData
{
    public int Id
    {
        get;
        set;
    }
    public int HeroId
    {
        get;
        set;
    }
    public string SlotName
    {
        get;
        set;
    }
    public string Mark
    {
        get;
        set;
    }
    public string AttachmentName
    {
        get;
        set;
    }

}
