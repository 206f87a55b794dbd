// Stand-in for the analytics server that Plugins.Report.Analytics posts to: a small HTTP/1.1
// server on 127.0.0.1, kept in memory, reached as the proxy named by HTTP_PROXY, so the game's
// own URLs (http://cms.example/_api/sm4/analytics/event and .../timing) arrive here unchanged.
// Every form it gets is recorded in Entries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Stubs
{
	public sealed class AnalyticsServer : IDisposable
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

		private readonly TcpListener listener;
		private readonly List<Entry> entries = new List<Entry>();
		private readonly HashSet<TcpClient> connections = new HashSet<TcpClient>();
		private bool disposed;

		public int Port { get; private set; }

		public string ProxyUrl { get { return "http://127.0.0.1:" + Port; } }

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
			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		public static AnalyticsServer Start()
		{
			var server = new AnalyticsServer();
			Task.Run(server.AcceptLoop);
			return server;
		}

		public void Dispose()
		{
			TcpClient[] open;
			lock (connections)
			{
				if (disposed)
				{
					return;
				}
				disposed = true;
				open = new TcpClient[connections.Count];
				connections.CopyTo(open);
				connections.Clear();
			}
			listener.Stop();
			foreach (var connection in open)
			{
				connection.Dispose();
			}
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
				lock (connections)
				{
					if (disposed)
					{
						connection.Dispose();
						return;
					}
					connections.Add(connection);
				}
				_ = Task.Run(() => Serve(connection));
			}
		}

		/// <summary>
		/// Answers requests on one connection until the client closes it or asks for close.
		/// </summary>
		private void Serve(TcpClient connection)
		{
			try
			{
				using (var stream = connection.GetStream())
				{
					var input = new BufferedStream(stream);
					while (true)
					{
						var requestLine = ReadLine(input);
						if (requestLine == null)
						{
							return;
						}
						if (requestLine.Length == 0)
						{
							continue;
						}
						var parts = requestLine.Split(' ');
						if (parts.Length != 3)
						{
							return;
						}

						var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						string line;
						while (!string.IsNullOrEmpty(line = ReadLine(input)))
						{
							var colon = line.IndexOf(':');
							if (colon > 0)
							{
								headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
							}
						}
						if (line == null)
						{
							return;
						}

						string expect;
						if (headers.TryGetValue("Expect", out expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
						{
							Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
						}

						string lengthText;
						var length = headers.TryGetValue("Content-Length", out lengthText) ? int.Parse(lengthText) : 0;
						var body = new byte[length];
						var read = 0;
						while (read < length)
						{
							var n = input.Read(body, read, length - read);
							if (n == 0)
							{
								return;
							}
							read += n;
						}

						Respond(stream, Handle(parts[0], parts[1], headers, body));

						if (!KeepAlive(parts[2], headers))
						{
							return;
						}
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				lock (connections)
				{
					connections.Remove(connection);
				}
				connection.Dispose();
			}
		}

		/// <summary>
		/// Records a form POSTed to .../event or .../timing and answers it; gives null for
		/// anything else.
		/// </summary>
		private string Handle(string method, string target, Dictionary<string, string> headers, byte[] body)
		{
			string host;
			headers.TryGetValue("Host", out host);
			var path = target;
			Uri absolute;
			if (!target.StartsWith("/") && Uri.TryCreate(target, UriKind.Absolute, out absolute))
			{
				host = absolute.Authority;
				path = absolute.AbsolutePath;
			}
			var query = path.IndexOf('?');
			if (query >= 0)
			{
				path = path.Substring(0, query);
			}
			var name = path.Substring(path.LastIndexOf('/') + 1);

			if (method != "POST" || (name != "event" && name != "timing"))
			{
				return null;
			}

			var entry = new Entry { Method = name, Host = host, Fields = DecodeForm(Encoding.ASCII.GetString(body)) };
			lock (entries)
			{
				entries.Add(entry);
			}

			if (name == "event")
			{
				var indices = new HashSet<string>();
				foreach (var field in entry.Fields)
				{
					var match = EventAction.Match(field.Key);
					if (match.Success)
					{
						indices.Add(match.Groups[1].Value);
					}
				}
				return "received " + indices.Count + " events";
			}
			return "received timing " + entry["Report[0][TimingForm][action]"];
		}

		private static List<KeyValuePair<string, string>> DecodeForm(string body)
		{
			var fields = new List<KeyValuePair<string, string>>();
			foreach (var pair in body.Split('&'))
			{
				if (pair.Length == 0)
				{
					continue;
				}
				var equals = pair.IndexOf('=');
				var key = equals < 0 ? pair : pair.Substring(0, equals);
				var value = equals < 0 ? "" : pair.Substring(equals + 1);
				fields.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(key), WebUtility.UrlDecode(value)));
			}
			return fields;
		}

		private static bool KeepAlive(string version, Dictionary<string, string> headers)
		{
			string connection;
			if (!headers.TryGetValue("Connection", out connection) && !headers.TryGetValue("Proxy-Connection", out connection))
			{
				return version == "HTTP/1.1";
			}
			return !connection.Equals("close", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// 200 with {"status":true,"message":...} for a message, 404 for null.
		/// </summary>
		private static void Respond(Stream stream, string message)
		{
			var json = message == null
				? "{\"status\":false,\"message\":\"not found\"}"
				: "{\"status\":true,\"message\":\"" + JsonEscape(message) + "\"}";
			var body = Encoding.UTF8.GetBytes(json);
			Write(stream, (message == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\n"
				+ "Content-Type: application/json; charset=utf-8\r\n"
				+ "Content-Length: " + body.Length + "\r\n\r\n");
			stream.Write(body, 0, body.Length);
			stream.Flush();
		}

		private static string JsonEscape(string s)
		{
			var escaped = new StringBuilder(s.Length);
			foreach (var c in s)
			{
				switch (c)
				{
					case '"': escaped.Append("\\\""); break;
					case '\\': escaped.Append("\\\\"); break;
					case '\n': escaped.Append("\\n"); break;
					case '\r': escaped.Append("\\r"); break;
					case '\t': escaped.Append("\\t"); break;
					default:
						if (c < ' ')
						{
							escaped.Append("\\u").Append(((int)c).ToString("x4"));
						}
						else
						{
							escaped.Append(c);
						}
						break;
				}
			}
			return escaped.ToString();
		}

		private static void Write(Stream stream, string text)
		{
			var bytes = Encoding.ASCII.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// One line without its CRLF (or bare LF); null when the stream ends first.
		/// </summary>
		private static string ReadLine(Stream input)
		{
			var line = new StringBuilder();
			while (true)
			{
				var b = input.ReadByte();
				if (b < 0)
				{
					return null;
				}
				if (b == '\n')
				{
					if (line.Length > 0 && line[line.Length - 1] == '\r')
					{
						line.Length--;
					}
					return line.ToString();
				}
				line.Append((char)b);
			}
		}
	}
}
