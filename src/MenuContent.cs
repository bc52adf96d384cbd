/// <summary>
/// The bottom menus. The value is the tab's index: MenuController's button, animation and style
/// arrays follow the tabs MenuButtons/ButtonBG/bg0..bg4 (Skill, MainHero, Heroes, Artifacts, Shop).
/// </summary>
public enum MenuContent
{
    Skill,
    MainHero,
    Heroes,
    Artifacts,
    Shop,
    /// <summary>
    /// No menu open; past the last tab, so it indexes nothing.
    /// </summary>
    Hiden
}
