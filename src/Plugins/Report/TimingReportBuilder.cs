/*
 * Holds a named timing hit and its interval, which Analytics.LogTiming writes into the form.
 */
using UnityEngine;

namespace Plugins.Report
{
    public class TimingReportBuilder : ReportBuilder<TimingReportBuilder>
    {
        private string _timingAction;
        private long _timingInterval;

        public TimingReportBuilder SetAction(string timingAction)
        {
            // A null action is ignored, so the value set earlier is kept.
            if (timingAction != null)
            {
                _timingAction = timingAction;
            }
            return this;
        }
        public string GetAction()
        {
            return _timingAction;
        }

        public TimingReportBuilder SetInterval(long timingInterval)
        {
            _timingInterval = timingInterval;
            return this;
        }

        public long GetInterval()
        {
            return _timingInterval;
        }

        public override TimingReportBuilder GetThis()
        {
            return this;
        }

        public override TimingReportBuilder Validate()
        {
            // A zero interval is only logged; Validate never returns null, so LogTiming always
            // sends timing hits.
            if (_timingInterval == 0)
            {
                Debug.Log("Interval in timing hit is 0.");
            }
            return this;
        }
    }
}
