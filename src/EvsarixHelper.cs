using Evsarix;
using Evsarix.Bridge;
using Evsarix.Takeover;
using Evsarix.Native.UI;
using Evsarix.Purchase;
using SimpleJSON;
using Evsarix.Appevent;
using System;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Registers Evsarix callbacks once when the singleton is built and reports app events.
/// </summary>
public class EvsarixHelper : Evsarix.Bridge.Singleton<EvsarixHelper>
{
  private EvsarixHelper()
  {
    // Takeovers that load are shown at once in the built-in view.
    Callbacks.add(new TakeoverCallbacks());

    Callbacks.add(new IDetectEnvarsCargoChangeCallbackDelegates((cargo) =>
    {
      Debug.Log("[EvsarixController] Envars changed");
    }));

    Callbacks.add(new IDetectNetworkConnectivityChangeCallbackDelegates((online) =>
    {
      if (online) {
        Debug.Log("[EvsarixController] Came online");
      }
    }));
  }

  /// <summary>
  /// Holds a virtual good's categories, flags, discount text and optional start and end times.
  /// </summary>
  public class VirtualGoodData
  {
    public string id;
    public List<string> categories;
    public List<VirtualGoodFlag> flags = new List<VirtualGoodFlag>();

    public string discountStr;
    public bool hasStartTimeLimit;
    public bool hasEndTimeLimit;
    public DateTime startTime;
    public DateTime endTime;
  }

  /// <summary>
  /// Flag values are spaced by 5 rather than numbered in order.
  /// </summary>
  public enum VirtualGoodFlag
  {
    None     = 0,
    New      = 5,
    Discount = 10,
    Hot      = 15,
    Promotion= 20,
    Upgrade  = 25
  }

  private const string _LogPrefix = "[EvsarixController] ";
  private const string _DateTimeFormat = "yyyy/MM/dd HH:mm:ss";

  #region analytics

  private const string CUSTOMER_SUPPORT_EVENT = "customersupport";
  private const string MORE_APPS_EVENT = "moreapps";
  private const string PRIVACY_POLICY_EVENT = "privacypolicy";

  /// <summary>
  /// Reports an event with optional parameters; if Evsarix cannot create the command, an error is
  /// logged and nothing is sent.
  /// </summary>
  public void ReportAppEvent(string eventName, Dictionary<string, string> parameters = null)
  {
    Debug.Log("[EvsarixController] Reporting event " + eventName);
    ReportAppEventCommand command = AppEvents.report(eventName);
    if (command != null) {
      if (parameters != null) {
        command.setParameters(parameters);
      }

      command.execute();
    }
    else {
      Debug.LogError("[EvsarixController] Unable to create AppEvents command");
    }
  }

  /// <summary>
  /// Reports the event only; the handling is left to Evsarix.
  /// </summary>
  public void ShowCustomerSupport()
  {
    ReportAppEvent(CUSTOMER_SUPPORT_EVENT);
  }

  // Display the More games in app
  public void ShowMoreApps()
  {
    ReportAppEvent(MORE_APPS_EVENT);
  }

  public void ShowPrivacyPolicy()
  {
    ReportAppEvent(PRIVACY_POLICY_EVENT);
  }

  #endregion

  #region ITakeoverCallback implementation

  internal class TakeoverCallbacks: ICallback, ITakeoverCallback
    {
        /**
        * <summary>Implementation for <cref>ITakeoverCallback.onStartTakeoverRequest</cref>.</summary>
        * <param name="takeoverEvent">A <cref>TakeoverEvent</cref> object that triggered the takeover request.</param>
        */
        public void onStartTakeoverRequest(TakeoverEvent takeoverEvent) {
          Debug.Log("[EvsarixController] onStartTakeoverRequest: " + getName(takeoverEvent));
        }

        /**
        * <summary>Implementation for <cref>ITakeoverCallback.onLoadTakeover</cref>.</summary>
        * <param name="takeoverEvent">A <cref>TakeoverEvent</cref> object that triggered the takeover request.</param>
        * <param name="takeoverResponse">The loaded takeover, shown in its built-in view.</param>
        */
        public void onLoadTakeover(TakeoverEvent takeoverEvent, TakeoverResponse takeoverResponse) {
          // A null response is ignored.
          if (takeoverResponse != null) {
            takeoverResponse.showBuiltInView();
          }
        }

        /**
        * <summary>Implementation for <cref>ITakeoverCallback.onDismissTakeover</cref>.</summary>
        * <param name="takeoverEvent">A <cref>TakeoverEvent</cref> object that triggered the takeover request.</param>
        */
        public void onDismissTakeover(TakeoverEvent takeoverEvent) {
          Debug.Log("[EvsarixController] onDismissTakeover: " + (takeoverEvent != null? takeoverEvent.getEvent() : "null"));
        }

        /**
        * <summary>Implementation for <cref>ITakeoverCallback.onFailTakeover</cref>.</summary>
        * <param name="takeoverEvent">A <cref>TakeoverEvent</cref> object that triggered the takeover request.</param>
        * <param name="exception">Contains error message from fail reasons.<see cref="EvsarixException"/></param>
        */
        public void onFailTakeover(TakeoverEvent takeoverEvent, EvsarixException exception) {
          Debug.Log("[EvsarixController] onFailTakeover: " + getName(takeoverEvent) + ": " + (exception != null? exception.Message : string.Empty));
        }

        /**
        * <summary>Implementation for <cref>ITakeoverCallback.onEndTakeoverRequest</cref>.</summary>
        * <param name="takeoverEvent">A <cref>TakeoverEvent</cref> object that triggered the takeover request.</param>
        */
        public void onEndTakeoverRequest(TakeoverEvent takeoverEvent) {
          Debug.Log("onEndTakeoverRequest: " + getName(takeoverEvent));
        }

        /// <summary>
        /// Gives "null" in logs when no event is passed.
        /// </summary>
        private static string getName(TakeoverEvent takeoverEvent) {
          return takeoverEvent != null? takeoverEvent.getEvent() : "null";
        }
    }

  #endregion

}
