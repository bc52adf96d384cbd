/// <summary>
/// Reports a sticker-sent count of zero and discards any value given to the setter.
/// </summary>
public class PGiMessageExtensionBridge
{
    public static int GetiMessageStickerSent()
    {
        return 0;   
    }

    public static void SetiMessageStickerSent(int value)
    {
    }
}
