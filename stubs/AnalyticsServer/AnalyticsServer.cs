// Stand-in for the analytics server that Plugins.Report.Analytics posts to: an HttpStandIn, so the
// game's own URLs (http://cms.example/_api/sm4/analytics/event and .../timing) arrive here unchanged.
// Every form it gets is recorded in Entries and answered with {"status":true,"message":...}.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Stubs
{
	public sealed class AnalyticsServer : HttpStandIn
	{
		public sealed class Entry
		{
			/// <summary>
			/// "event" or "timing": the last segment of the path.
			/// </summary>
			public string Method;
			public string Host;
			public List<KeyValuePair<string, string>> Fields;

			/// <summary>
			/// The first field with this name, or null.
			/// </summary>
			public string this[string key]
			{
				get
				{
					foreach (var field in Fields)
					{
						if (field.Key == key)
						{
							return field.Value;
						}
					}
					return null;
				}
			}
		}

		private static readonly Regex EventAction = new Regex(@"^Log\[0\]\[(\d+)\]\[EventForm\]\[action\]$");

		private readonly List<Entry> entries = new List<Entry>();

		public IReadOnlyList<Entry> Entries
		{
			get
			{
				lock (entries)
				{
					return entries.ToArray();
				}
			}
		}

		private AnalyticsServer()
		{
		}

		public static AnalyticsServer Start()
		{
			return new AnalyticsServer();
		}

		/// <summary>
		/// Records a form POSTed to .../event or .../timing and answers it; gives null for
		/// anything else.
		/// </summary>
		protected override string Handle(string method, string host, string path, List<KeyValuePair<string, string>> form)
		{
			var name = path.Substring(path.LastIndexOf('/') + 1);
			if (method != "POST" || (name != "event" && name != "timing"))
			{
				return null;
			}

			var entry = new Entry { Method = name, Host = host, Fields = form };
			lock (entries)
			{
				entries.Add(entry);
			}

			var message = "received timing " + entry["Report[0][TimingForm][action]"];
			if (name == "event")
			{
				var indices = new HashSet<string>();
				foreach (var field in form)
				{
					var match = EventAction.Match(field.Key);
					if (match.Success)
					{
						indices.Add(match.Groups[1].Value);
					}
				}
				message = "received " + indices.Count + " events";
			}
			return JsonSerializer.Serialize(new { status = true, message });
		}
	}
}
