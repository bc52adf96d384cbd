/// <summary>
/// Keys of a popup's parameter table: Prefab a GameObject, Title and Description localization keys
/// (or finished text), the three buttons ButtonFormat, Image a Sprite, FrameSize a Vector2.
/// </summary>
public enum PopupProperty
{
    Prefab,
    Title,
    Description,
    ConfirmButton,
    DismissButton,
    CrossButton,
    Image,
    FrameSize
}
