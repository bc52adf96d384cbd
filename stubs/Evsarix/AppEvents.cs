// Stand-in for the Evsarix app events service (namespace Evsarix.Appevent): a reported event is recorded in
// AppEvents.Reported (the analytics a test reads), and an event that has a takeover campaign opens that takeover.
using System.Collections.Generic;
using Evsarix.Takeover;
using Evsarix.Unity;

namespace Evsarix.Appevent
{
    public static class AppEvents
    {
        /// <summary>Every executed report, oldest first.</summary>
        public static readonly List<ReportAppEventCommand> Reported = new List<ReportAppEventCommand>();

        public static ReportAppEventCommand report(string eventName)
        {
            Dispatcher.Touch();
            return new ReportAppEventCommand(eventName);
        }
    }

    public class ReportAppEventCommand
    {
        internal ReportAppEventCommand(string eventName)
        {
            Name = eventName;
        }

        public string Name { get; }

        public Dictionary<string, string> Parameters { get; private set; }

        public ReportAppEventCommand setParameters(Dictionary<string, string> parameters)
        {
            Parameters = parameters == null ? null : new Dictionary<string, string>(parameters);
            return this;
        }

        public void execute()
        {
            Dispatcher.Touch();
            AppEvents.Reported.Add(this);
            Takeovers.Open(Name);
        }
    }
}
