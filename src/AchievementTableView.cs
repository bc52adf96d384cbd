/*
 * Table of achievements with one row per entry in DataCenter.AchievementsList. While enabled, it
 * refreshes every row's progress on each timer tick and on each completed achievement.
 */
using CalviNor;
using Tacticsoft;
using UnityEngine;

public class AchievementTableView : TableViewBase
{
    private static SpriteReference sprites;

    public static SpriteReference Sprites
    {
        get
        {
            // Loaded on first access and cached in a static field shared by all instances; Unity's
            // bool conversion also reloads it if the cached asset was destroyed.
            if (!sprites)
            {
                sprites = Resources.Load<SpriteReference>("ImageDic/AchievementImages");
            }
            return sprites;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        InGameTimer.TimeUpdateEvent += TimeUpdateEvent;
        AchievementHandler.OnAchievementCompleted += OnAchievementCompleted;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InGameTimer.TimeUpdateEvent -= TimeUpdateEvent;
        AchievementHandler.OnAchievementCompleted -= OnAchievementCompleted;
    }

    private void TimeUpdateEvent()
    {
        UpdateProgressiveInformations();
    }

    private void OnAchievementCompleted(int n)
    {
        UpdateProgressiveInformations();
    }

    public override int GetNumberOfRowsForTableView(TableView tableView)
    {
        return DataCenter.AchievementsList.Count;
    }
}
