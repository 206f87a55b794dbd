// Stand-in for the game's server, which TableMgr asks at NativePluginSettings.BaseUrl: "load" gives
// the saved progress of a player (form fields platform and userid) with the server's time, "wipe"
// forgets it, "time" gives the time alone. A small HTTP/1.1 server on 127.0.0.1, reached as the
// proxy named by HTTP_PROXY; it keeps the progress it was given per player and its clock, and answers from them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Stubs
{
	public sealed class GameServer : IDisposable
	{
		private readonly TcpListener listener;
		private readonly Dictionary<string, string> progress = new Dictionary<string, string>();
		private long? time;

		public int Port { get; private set; }

		public string ProxyUrl { get { return "http://127.0.0.1:" + Port; } }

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
			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		public static GameServer Start()
		{
			var server = new GameServer();
			Task.Run(server.AcceptLoop);
			return server;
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

		public void Dispose()
		{
			listener.Stop();
		}

		private async Task AcceptLoop()
		{
			while (true)
			{
				TcpClient connection;
				try
				{
					connection = await listener.AcceptTcpClientAsync().ConfigureAwait(false);
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Serve(connection));
			}
		}

		/// <summary>
		/// Answers one request and closes the connection.
		/// </summary>
		private void Serve(TcpClient connection)
		{
			using (connection)
			using (var stream = connection.GetStream())
			{
				try
				{
					var reader = new StreamReader(stream, Encoding.ASCII);
					var parts = reader.ReadLine().Split(' ');
					var length = 0;
					string line;
					while (!string.IsNullOrEmpty(line = reader.ReadLine()))
					{
						if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
						{
							length = int.Parse(line.Substring(15).Trim());
						}
					}
					var body = new char[length];
					reader.ReadBlock(body, 0, length);
					var answer = Handle(parts[0], parts[1].Split('?')[0], new string(body));
					var bytes = Encoding.UTF8.GetBytes(answer ?? "");
					var head = (answer == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\n"
						+ "Content-Type: application/json; charset=utf-8\r\n"
						+ "Content-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
					stream.Write(Encoding.ASCII.GetBytes(head));
					stream.Write(bytes);
				}
				catch (Exception)
				{
				}
			}
		}

		private string Handle(string method, string path, string body)
		{
			var name = path.Substring(path.LastIndexOf('/') + 1);
			if (method != "POST" || (name != "load" && name != "time" && name != "wipe"))
			{
				return null;
			}
			var answer = new Dictionary<string, object> { { "time", Time } };
			if (name != "time")
			{
				var fields = new Dictionary<string, string>();
				foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
				{
					var kv = pair.Split('=');
					fields[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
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
					progress.TryGetValue(platform + "/" + userid, out save);
				}
				answer["data"] = save ?? "";
			}
			return JsonSerializer.Serialize(answer);
		}
	}
}
