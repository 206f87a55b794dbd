using System.Collections.Generic;
using UnityEngine;

namespace Plugins.Report
{
    /// <summary>
    /// T is the concrete builder, so chained setters return that type.
    /// </summary>
    public abstract class ReportBuilder<T>
    {
        private Dictionary<int, string> _dimensions = new Dictionary<int, string>();
        private Dictionary<int, string> _metrics = new Dictionary<int, string>();

        public T SetDimension(string dimensionName)
        {
            // Keys follow insertion order, so a second dimension goes to key 1.
            _dimensions.Add(_dimensions.Count, dimensionName);
            return GetThis();
        }

        public Dictionary<int, string> GetDimensions()
        {
            return _dimensions;
        }

        public T SetMetric(Plugins.Report.Metric metricNumber, long value)
        {
            // Dictionary.Add throws ArgumentException if the same metric is set twice on one
            // builder.
            _metrics.Add((int)metricNumber, value.ToString());
            return GetThis();
        }

        public Dictionary<int, string> GetMetrics()
        {
            return _metrics;
        }

        /// <summary>
        /// Custom event dimensions and metrics.
        /// </summary>
        /// <param name="formName">Custom form name</param>
        /// <param name="form">Form data</param>
        public void AddCustomVariables(string formName, WWWForm form)
        {
            foreach (var entry in GetDimensions())
            {
                if (entry.Value != null)
                {
                    // Null dimension names are skipped, and the remaining entries keep their own
                    // keys.
                    form.AddField(string.Format("{0}[dimensions][{1}]", formName, entry.Key), WWW.EscapeURL(entry.Value.ToString()));
                }
            }

            foreach (var entry in GetMetrics())
            {
                if (entry.Value != null)
                {
                    // Metric values come from long.ToString and so are never null.
                    form.AddField(string.Format("{0}[metrics][{1}]", formName, entry.Key), WWW.EscapeURL(entry.Value.ToString()));
                }
            }
        }

        /// <summary>
        /// Event common variables - client and version.
        /// </summary>
        /// <param name="formName">Custom form name</param>
        /// <param name="form">Form data</param>
        public void AddCommonVariables(string formName, WWWForm form)
        {
            // In the editor the version gets an "editor_" prefix, so 1.0 is sent as "editor_1.0".
            form.AddField(formName + "[client]", SystemInfo.deviceUniqueIdentifier);
            form.AddField(formName + "[version]", Application.isEditor ? "editor_" + Application.version : Application.version);
        }

        /// <summary>
        /// Empty abstract method to validate incoming data
        /// </summary>
        public abstract T Validate();

        /// <summary>
        /// Returns the concrete builder for call chaining.
        /// </summary>
        public abstract T GetThis();
    }
}
