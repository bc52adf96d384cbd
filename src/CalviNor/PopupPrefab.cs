/// <summary>
/// The popups PopupManager loads; each name is the prefab's file under Resources/Prefab/Popup.
/// </summary>
public enum PopupPrefab
{
    AchievementPopup,
    ArtifactListPopup,
    ArtifactPopup,
    BingoPopup,
    BingoPrizesCollectPopup,
    BirthdayPopup,
    BundleNotificationPopup,
    CustomizationConfirmPopup,
    CustomizationPopup,
    DailyRewardPopup,
    FacebookSharePopup,
    FairyPopup,
    GameServicesPopup,
    HeroDetailPopup,
    LoadingPopup,
    MainHeroDetailPopup,
    MathGatePopup,
    OfflinePopup,
    PowerCorePopup,
    PrestigePopup,
    RevivePopup,
    SettingPopup,
    SimplePopup,
    SkillPopup,
    SpinPopup,
    StorePopup,
    TaskPopup,
    TutorialHints,
    VideoRewardPopup,
    WeaponDetailPopup,
    WeaponResultPopup,
    WeaponSpinPopup,
    WhatsNewPopup
}
