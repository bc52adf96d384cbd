/// <summary>
/// Sizes for floating text that carries a font icon. DailyRewardPopup passes INDEX_LABELED_GEM as
/// the font size of its reward text, so it is the normal floating text size (FloatInEffect).
/// </summary>
public static class FontIconIndex
{
    public const int INDEX_LABELED_GEM = 30;
}
