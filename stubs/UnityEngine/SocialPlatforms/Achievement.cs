// Stand-in for UnityEngine.SocialPlatforms.Impl.Achievement (internal here): one achievement kept as Social.ReportProgress reported it.
using System;

namespace UnityEngine.SocialPlatforms
{
    internal class Achievement : IAchievement
    {
        public string id { get; internal set; }

        public double percentCompleted { get; internal set; }

        public bool completed
        {
            get { return percentCompleted >= 100.0; }
        }

        public DateTime lastReportedDate { get; internal set; }
    }
}
