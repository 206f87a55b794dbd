// Stand-in for the game's server, which TableMgr asks at NativePluginSettings.BaseUrl: "load" gives
// the saved progress of a player (form fields platform and userid) with the server's time, "save"
// keeps it (field data) and "wipe" forgets it, "time" gives the time alone; "content" gives the
// content file of the field name, blank as the art is not here, or 404 for a name it was not
// given. An HttpStandIn; it keeps the progress it was given per player and its clock, and answers
// from them.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Stubs
{
	public sealed class GameServer : HttpStandIn
	{
		private readonly Dictionary<string, string> progress = new Dictionary<string, string>();
		private readonly HashSet<string> content = new HashSet<string>();
		private long? time;

		/// <summary>
		/// The server's clock in Unix seconds: the real one unless set.
		/// </summary>
		public long Time
		{
			get { return time ?? DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
			set { time = value; }
		}

		private GameServer()
		{
		}

		public static GameServer Start()
		{
			return new GameServer();
		}

		/// <summary>
		/// Keeps a player's progress (the game's save as JSON), as the player's other device gave it.
		/// </summary>
		public void Put(string platform, string userid, string save)
		{
			lock (progress)
			{
				progress[platform + "/" + userid] = save;
			}
		}

		/// <summary>
		/// Serves a content file of that name from now on.
		/// </summary>
		public void PutContent(string name)
		{
			lock (content)
			{
				content.Add(name);
			}
		}

		protected override string Handle(string method, string host, string path, List<KeyValuePair<string, string>> form)
		{
			var name = path.Substring(path.LastIndexOf('/') + 1);
			if (method == "POST" && name == "content")
			{
				lock (content)
				{
					return form.Exists(field => field.Key == "name" && content.Contains(field.Value)) ? "" : null;
				}
			}
			if (method != "POST" || (name != "load" && name != "time" && name != "wipe" && name != "save"))
			{
				return null;
			}
			var answer = new Dictionary<string, object> { { "time", Time } };
			if (name != "time")
			{
				var fields = new Dictionary<string, string>();
				foreach (var field in form)
				{
					fields[field.Key] = field.Value;
				}
				string platform, userid, save = null;
				if (!fields.TryGetValue("platform", out platform) || !fields.TryGetValue("userid", out userid))
				{
					return null;
				}
				lock (progress)
				{
					if (name == "wipe")
					{
						progress.Remove(platform + "/" + userid);
					}
					if (name == "save" && fields.TryGetValue("data", out save))
					{
						progress[platform + "/" + userid] = save;
					}
					progress.TryGetValue(platform + "/" + userid, out save);
				}
				answer["data"] = save ?? "";
			}
			return JsonSerializer.Serialize(answer);
		}
	}
}
