using System;
using UnityEngine;

namespace Plugins.Report
{
    /// <summary>
    /// Action for events
    /// 1 - Start level
    /// 2 - Win
    /// 3 - Lose
    /// 4 - TakeResource
    /// 5 - SpentResource
    /// 6 - Steps
    /// 7 - HardReal
    /// </summary>
    public enum Action
    {
        /// <summary>
        /// These numbers are sent to the server as they are; starting at 1 leaves 0 to mean "not
        /// set". Reordering changes the codes.
        /// </summary>
        Start = 1,
        Win,
        Lose,
        TakeResource,
        SpentResource,
        TakeSteps,
        TakeHardReal

    }

    /// <summary>
    /// Metric numbers
    /// 1 - Stage
    /// 2 - Level
    /// 3 - Maximum stage
    /// 4 - Maximum level
    /// 5 - Soft-1
    /// 6 - Soft-2
    /// 7 - Hard
    /// 8 - Steps
    /// 9 - FU factor
    /// 10 -Attempts
    /// 11 - Real
    /// </summary>
    public enum Metric
    {
        /// <summary>
        /// Each number becomes the key in "[metrics][n]"; renumbering changes what the server
        /// records.
        /// </summary>
        Stage = 1,
        Level,
        StageMax,
        LevelMax,
        Soft1,
        Soft2,
        Hard,
        Steps,
        FuFactor,
        Attempts,
        Real
    }

    public class EventReportBuilder : ReportBuilder<EventReportBuilder>
    {
        private Action _eventAction;

        public EventReportBuilder SetAction(Action eventAction)
        {
            _eventAction = eventAction;
            return this;
        }

        public string GetAction()
        {
            // Sends the numeric code, for example Win becomes "2".
            return ((int)_eventAction).ToString();
        }

        public override EventReportBuilder GetThis()
        {
            return this;
        }

        public override EventReportBuilder Validate()
        {
            // 0 is no member, so a builder never given SetAction fails here.
            if (_eventAction == default(Action))
            {
                Debug.LogWarning("No event action provided - Event report cannot be sent.");
                return null;
            }
            return this;
        }
    }
}
