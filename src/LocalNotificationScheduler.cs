/*
 * Schedules local push notifications through Pushwoosh when the app pauses or quits. It also
 * clears a stale free-upgrade time when the server clock updates. Offline-gold, hero-recovery and
 * free-upgrade reminders are each filtered through a quiet-hours check first.
 */
using UnityEngine;
using System;

public class LocalNotificationScheduler : MonoBehaviour
{    

#region MONOBEHAVIOUR
    void Start ()
    {
        Pushwoosh.Instance.SetMultiNotificationMode();
    }


  void OnEnable()
  {
    CalviNor.InGameTimer.OnServerTimeUpdated += OnServerTimeUpdated;
  }

  void OnDisable()
  {
    CalviNor.InGameTimer.OnServerTimeUpdated -= OnServerTimeUpdated;
  }

  void OnServerTimeUpdated(int currentTime)
  {
    // -1 means the server time is unknown. Only a known time earlier than the stored value resets
    // it to -1.
    if (currentTime != -1 && currentTime < GameSave.FreeUpgradeTime) {
      GameSave.FreeUpgradeTime = -1;
    }
  }

    void OnApplicationQuit () 
    {
        try {
            // Pending notifications are cleared first, so repeated pauses do not stack duplicates.
            Pushwoosh.Instance.ClearLocalNotifications();

            if(GameSave.NotificationOn)
            {
                // 21600 and 43200 seconds are 6 and 12 hours. Each message shows the offline bonus
                // computed for that duration.
                ScheduleNotifications(21600, string.Format(CalviNor.Localization.Get("txt_local_notification_collect_gold"), CalculateOBLocalNotification(21600)));
                ScheduleNotifications(43200, string.Format(CalviNor.Localization.Get("txt_local_notification_collect_gold"), CalculateOBLocalNotification(43200)));
              SetRecoveredHeroNotifications();

              int currentTime = CalviNor.InGameTimer.ServerTime;
              // The reset time is updated before scheduling. A reminder is added only when the
              // reset interval has passed since the last reset and TryGetFreeUpgradeTime returns a
              // value other than -1.
              if (currentTime != -1 && (currentTime - GameSave.LastFreeUpgradeResetTime) >= GameSetting.FreeUpgradeResetInterval) {
                GameSave.LastFreeUpgradeResetTime = currentTime;
                int freeTime = DataCenter.Instance.TryGetFreeUpgradeTime();
                if (freeTime != -1) {
                  ScheduleNotifications(freeTime, string.Format(CalviNor.Localization.Get("txt_free_reward_upgrade"), CalviNor.Localization.Get("txt_artifact_upgrade"), Mathf.RoundToInt(GameSetting.FreeUpgradeDuration/60f)));
                }
              }
            }
            else
            {
                Debug.Log("notifications off");
            }
        }
        catch (Exception)
        {
            // Any exception stops scheduling at that point and is only logged.
            Debug.Log("Notifications: Requried object may destroy when call!");
        }
    }

    void OnApplicationPause(bool isPause)
    {
        if(isPause)
        {
          // Pausing runs the same clear-and-schedule path as quitting.
          OnApplicationQuit();
        }
    }
#endregion

    private string CalculateOBLocalNotification(int duration)
    {
        return DataCenter.Instance.CalculateOfflineBonus(duration).ToDecimalDisplay();
    }

    private void ScheduleNotifications(int timeInSeconds, string message)
    {
        Debug.Log("Preparing to schedule notifications");
        if(!WillBeRestHours(timeInSeconds))
        {
            Pushwoosh.Instance.ScheduleLocalNotification(message, timeInSeconds);
            Debug.Log("Scheduled Notification: " + timeInSeconds + ", " + message);
        }
        else
        {
            Debug.Log("Don't schedule. Quiet hours");
        }
    }

  private void SetRecoveredHeroNotifications()
  {
    // Hero ids 1 through 20 are checked. A positive dead time is used directly as the delay in
    // seconds.
    for (int i = 1; i < 21; i++) {
      if (GameSave.GetHeroDeadTime(i) > 0) {
        ScheduleNotifications((int)GameSave.GetHeroDeadTime(i), string.Format(CalviNor.Localization.Get("txt_local_notification_recovered"), CalviNor.Localization.Get(DataCenter.HeroDataDic[i].Name)));
      }
    }
  }


    private bool WillBeRestHours(int timeInSeconds)
    {
        // Whole hours only. For example, 5400 seconds gives 1 hour.
        int hoursAdded   = timeInSeconds / 60 / 60;
        int currentHour = System.DateTime.Now.Hour;
        // At 10 o'clock with a 6-hour delay the sum is 16, which falls within 9 to 21, so the
        // notification is scheduled.
        if (currentHour + hoursAdded < 9 || currentHour + hoursAdded > 21)
        {
            return true;
        }
        return false;
    }
}
