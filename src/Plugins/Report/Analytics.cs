/*
 * Builds form posts from report builders and sends them to the analytics server through one lazily
 * created MonoBehaviour that runs each upload as a coroutine. LogEvent, LogEventBundle and
 * LogTiming validate their builders, write fields under an indexed form prefix, then pass the form
 * to SendReport with an endpoint name. The coroutine checks AnalyticsSettings at send time, posts
 * to BaseUrl plus that name, and reports through a ResultCallback. The callbacks given here only
 * print the server message in debug mode. The instance is static and shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace Plugins.Report
{
    /// <summary>
    /// Analytics core class. Use wrapper class: AnalyticsFacade
    /// </summary>
    public class Analytics : MonoBehaviour
    {
        /// <summary>
        /// Result class containing base class for the analytics result
        /// </summary>
        public class Result
        {
            /// <summary>
            /// <para>Result status</para>
            /// </summary>
            public bool status;
            /// <summary>
            /// <para>Message received from the response</para>
            /// </summary>
            public string message;

            /// <summary>
            /// Fills status and message from the response JSON; a field missing from the JSON keeps
            /// its default, false or null.
            /// </summary>
            public Result(string jsonString)
            {
                JsonUtility.FromJsonOverwrite(jsonString, this);
            }

            public Result(bool status, string message)
            {
                this.status = status;
                this.message = message;
            }
        }

        public delegate void ResultCallback(Result result);

        static Analytics _instance;
        static int _reportCount;
        static bool deleted;

        /// <summary>
        /// Creates a GameObject named "Analytics" on first access, unless deleted is set; with
        /// deleted set and no instance, this returns null.
        /// </summary>
        static Analytics Instance
        {
            get
            {
                if (_instance == null && !deleted)
                {
                    var analyticsGameObject = new GameObject("Analytics");
                    _instance = analyticsGameObject.AddComponent<Analytics>();
                }
                return _instance;
            }
        }

        #region Event Log

        /// <summary>
        /// Log event.
        /// </summary>
        /// <param name="builder">Builder of event report</param>
        public static void LogEvent(EventReportBuilder builder)
        {
            // Validate returns null for a builder without an action, so the event is dropped with
            // only the builder's own warning.
            if (builder.Validate() == null)
            {
                return;
            }

            var form = new WWWForm();
            // Every field is keyed under this prefix, e.g. Log[0][0][EventForm][action].
            var formName = "Log[0][0][EventForm]";

            form.AddField(formName + "[action]", builder.GetAction());
            form.AddField(formName + "[timestamp]", GetTimestamp());

            builder.AddCommonVariables(formName, form);
            builder.AddCustomVariables(formName, form);

            Instance.SendReport("event", form, (result) =>
            {
                if (AnalyticsSettings.IsDebug)
                {
                    Debug.Log(string.Format("Response({0})", result.message));
                }
            });
        }

        /// <summary>
        /// Log event bundle.
        /// </summary>
        /// <param name="builders">Builders of event reports</param>
        public static void LogEventBundle(List<EventReportBuilder> builders)
        {
            // An empty list sends no request at all.
            if (builders.Count == 0)
            {
                return;
            }

            var form = new WWWForm();
            // One timestamp is taken for the whole bundle, so every entry carries the same time.
            var timestamp = GetTimestamp();

            for (var i = 0; i < builders.Count; i++)
            {
                if (builders[i].Validate() == null)
                {
                    continue;
                }

                // The index is the list position, so a skipped builder leaves a gap: if builder 1
                // is invalid, the form holds entries 0 and 2.
                var formName = string.Format("Log[0][{0}][EventForm]", i);

                form.AddField(formName + "[action]", builders[i].GetAction());
                form.AddField(formName + "[timestamp]", timestamp);

                builders[i].AddCommonVariables(formName, form);
                builders[i].AddCustomVariables(formName, form);
            }

            Instance.SendReport("event", form, (result) =>
            {
                if (AnalyticsSettings.IsDebug)
                {
                    Debug.Log(string.Format("Response({0})", result.message));
                }
            });
        }

        #endregion

        #region Timing Log

        /// <summary>
        /// Log timing hit.
        /// </summary>
        /// <param name="builder">Builder of timing report</param>
        public static void LogTiming(TimingReportBuilder builder)
        {
            if (builder.Validate() == null)
            {
                return;
            }

            var form = new WWWForm();
            // Timing hits use their own prefix and endpoint, and send an interval instead of a
            // timestamp.
            var formName = "Report[0][TimingForm]";

            form.AddField(formName + "[action]", builder.GetAction());
            form.AddField(formName + "[interval]", builder.GetInterval().ToString());

            builder.AddCommonVariables(formName, form);
            builder.AddCustomVariables(formName, form);

            Instance.SendReport("timing", form, (result) =>
            {
                if (AnalyticsSettings.IsDebug)
                {
                    Debug.Log(string.Format("Response({0})", result.message));
                }
            });
        }

        #endregion

        #region Report

        private void SendReport(string method, WWWForm form, ResultCallback onComplete)
        {
            // StartCoroutine runs on this component, so the upload lives only as long as the
            // Analytics GameObject.
            StartCoroutine(SendReportCoroutine(method, form, onComplete));
        }

        private IEnumerator SendReportCoroutine(string method, WWWForm form, ResultCallback onComplete)
        {
            // Enablement is read when the coroutine starts, not when the report was logged; a
            // disabled send still calls onComplete with status false.
            if (!AnalyticsSettings.IsEnable)
            {
                onComplete(new Result(false, "Analytics disabled - Event report cannot be sent."));
                yield break;
            }

            // The endpoint name is appended to the base URL, e.g. the base plus "event" or
            // "timing".
            var request = UnityWebRequest.Post(AnalyticsSettings.BaseUrl + method, form);
            // Timeout is in seconds, as taken from the settings asset.
            request.timeout = AnalyticsSettings.Timeout;

            if (AnalyticsSettings.IsDebug)
            {
                // The form body is decoded as UTF-8 only for this debug log line.
                Debug.Log(string.Format("Request: {0}?{1}", request.url, Encoding.UTF8.GetString(form.data)));
            }

            yield return request.Send();

            // Network and HTTP errors become a false Result carrying the request's error text.
            if (request.isNetworkError || request.isHttpError)
            {
                onComplete(new Result(false, "error:" + request.error));
            }
            else
            {
                // Only a 200 body is parsed as a Result; any other code that is not flagged as an
                // error is reported as a failure with that code.
                if (request.responseCode == 200)
                {
                    onComplete(new Result(request.downloadHandler.text));
                }
                else
                {
                    onComplete(new Result(false, "error: " + request.responseCode));
                }
            }
            // Disposed after onComplete runs, so the callback can still read the request.
            request.Dispose();
        }

        private static string GetTimestamp()
        {
            // Milliseconds since the Unix epoch, truncated to a whole number; 1.5 seconds after
            // the epoch gives "1500".
            return ((long)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds).ToString();
        }

        #endregion
    }
}
