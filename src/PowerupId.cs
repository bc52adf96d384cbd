/// <summary>
/// Store items that make their own sound when bought (SFXController); lightning is the item that
/// strikes the current enemy dead (store id 1).
/// </summary>
public enum PowerupId
{
    lightning = 1
}
