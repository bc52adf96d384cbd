// Stand-in for the Evsarix takeover service (namespace Evsarix.Takeover) and its built-in view (Evsarix.Native.UI): an
// app event with a campaign (the game's video offer, support and info pages, rating, and the tutorial and news events
// that cargo names per language) opens an overlay, as an ad or overlay service would. On the frames that follow, every
// registered ITakeoverCallback hears start, then load (with a response the game may show in the built-in view), then -
// when it was shown and the player closed it - dismiss, and at last end. With no network it hears start, fail, end.
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Evsarix.Native.UI;
using Evsarix.Unity;

namespace Evsarix.Takeover
{
    public interface ITakeoverCallback
    {
        void onStartTakeoverRequest(TakeoverEvent takeoverEvent);

        void onLoadTakeover(TakeoverEvent takeoverEvent, TakeoverResponse takeoverResponse);

        void onDismissTakeover(TakeoverEvent takeoverEvent);

        void onFailTakeover(TakeoverEvent takeoverEvent, EvsarixException exception);

        void onEndTakeoverRequest(TakeoverEvent takeoverEvent);
    }

    public class TakeoverEvent
    {
        readonly string eventName;

        internal TakeoverEvent(string eventName)
        {
            this.eventName = eventName;
        }

        public string getEvent()
        {
            return eventName;
        }
    }

    public class TakeoverResponse
    {
        readonly TakeoverEvent takeoverEvent;
        internal bool shown;

        internal TakeoverResponse(TakeoverEvent takeoverEvent)
        {
            this.takeoverEvent = takeoverEvent;
        }

        public void showBuiltInView()
        {
            if (!shown)
            {
                shown = true;
                BuiltInView.Show(takeoverEvent);
            }
        }
    }

    public class TakeoverAvailability
    {
        readonly int availableCount;

        internal TakeoverAvailability(int availableCount)
        {
            this.availableCount = availableCount;
        }

        public int getAvailableCount()
        {
            return availableCount;
        }

        /// <summary>The stand-in knows its campaigns, so its count is exact.</summary>
        public bool isPrecise()
        {
            return true;
        }
    }

    public static class Takeovers
    {
        /// <summary>Seconds from the request to the loaded overlay.</summary>
        internal const float LoadSeconds = 0.5f;

        static readonly string[] campaigns =
        {
            "videoOffer", "customersupport", "privacypolicy", "moreapps", "Rate", "FBPage", "TermsOfService", "Credits",
            "Story", "Tutorial_Eng", "News_Eng"
        };

        public static TakeoverAvailability checkAvailability(string eventName)
        {
            Dispatcher.Touch();
            return new TakeoverAvailability(HasCampaign(eventName) ? 1 : 0);
        }

        static bool HasCampaign(string eventName)
        {
            if (campaigns.Contains(eventName))
            {
                return true;
            }
            // The tutorial and news pages per language are the event names that cargo's Tutorial and News tables give.
            JObject cargo = Envars.Cargo().Value;
            return new[] { "Tutorial", "News" }.Any(key => cargo[key] is JObject table && table.Properties().Any(p => (string)p.Value == eventName));
        }

        internal static void Open(string eventName)
        {
            if (!HasCampaign(eventName))
            {
                return;
            }
            var takeoverEvent = new TakeoverEvent(eventName);
            Dispatcher.Post(() =>
            {
                Each(c => c.onStartTakeoverRequest(takeoverEvent));
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    var exception = new EvsarixException("No network connection");
                    Each(c => c.onFailTakeover(takeoverEvent, exception));
                    Each(c => c.onEndTakeoverRequest(takeoverEvent));
                    return;
                }
                Dispatcher.Post(() => Load(takeoverEvent), LoadSeconds);
            });
        }

        static void Load(TakeoverEvent takeoverEvent)
        {
            var response = new TakeoverResponse(takeoverEvent);
            Each(c => c.onLoadTakeover(takeoverEvent, response));
            if (response.shown)
            {
                // The player closes the overlay after a while.
                Dispatcher.Post(() =>
                {
                    BuiltInView.Close(takeoverEvent);
                    Each(c => c.onDismissTakeover(takeoverEvent));
                    Each(c => c.onEndTakeoverRequest(takeoverEvent));
                }, BuiltInView.ShownSeconds);
            }
            else
            {
                Each(c => c.onEndTakeoverRequest(takeoverEvent));
            }
        }

        static void Each(System.Action<ITakeoverCallback> call)
        {
            foreach (ITakeoverCallback callback in Callbacks.Registered<ITakeoverCallback>())
            {
                call(callback);
            }
        }
    }
}

namespace Evsarix.Native.UI
{
    /// <summary>The SDK's own overlay view; it draws nothing here, and logs what it shows.</summary>
    internal static class BuiltInView
    {
        /// <summary>Seconds a shown overlay (a video, a page) stays up before the player closes it.</summary>
        internal const float ShownSeconds = 1f;

        internal static void Show(Evsarix.Takeover.TakeoverEvent takeoverEvent)
        {
            UnityEngine.Debug.Log("[Evsarix] showing takeover " + takeoverEvent.getEvent());
        }

        internal static void Close(Evsarix.Takeover.TakeoverEvent takeoverEvent)
        {
            UnityEngine.Debug.Log("[Evsarix] closed takeover " + takeoverEvent.getEvent());
        }
    }
}
