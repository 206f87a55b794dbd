// Stand-in for the web servers the game talks to, the HTTP part they share: a small HTTP/1.1 server on
// 127.0.0.1, reached as the proxy named by HTTP_PROXY, so requests come with the game's own URLs
// (absolute form) or plain paths. It reads each request's urlencoded form and answers with the JSON
// a subclass gives, or 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Stubs
{
	public abstract class HttpStandIn : IDisposable
	{
		private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		private readonly HashSet<TcpClient> connections = new HashSet<TcpClient>();
		private readonly string notFound;
		private bool disposed;

		public int Port { get; private set; }

		public string ProxyUrl { get { return "http://127.0.0.1:" + Port; } }

		/// <summary>
		/// Starts listening at once; notFound is the body of a 404.
		/// </summary>
		protected HttpStandIn(string notFound)
		{
			this.notFound = notFound;
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Task.Run(AcceptLoop);
		}

		/// <summary>
		/// The JSON answer to a request (path without its query), or null for 404.
		/// </summary>
		protected abstract string Handle(string method, string host, string path, List<KeyValuePair<string, string>> form);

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
					var input = new StreamReader(stream, Encoding.ASCII);
					while (true)
					{
						var requestLine = input.ReadLine();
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
						while (!string.IsNullOrEmpty(line = input.ReadLine()))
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

						string value;
						if (headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
						{
							stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
						}
						var body = new char[headers.TryGetValue("Content-Length", out value) ? int.Parse(value) : 0];
						if (input.ReadBlock(body, 0, body.Length) < body.Length)
						{
							return;
						}

						string host;
						headers.TryGetValue("Host", out host);
						var path = parts[1];
						Uri absolute;
						if (!path.StartsWith("/") && Uri.TryCreate(path, UriKind.Absolute, out absolute))
						{
							host = absolute.Authority;
							path = absolute.AbsolutePath;
						}
						var answer = Handle(parts[0], host, path.Split('?')[0], DecodeForm(new string(body)));
						var bytes = Encoding.UTF8.GetBytes(answer ?? notFound);
						stream.Write(Encoding.ASCII.GetBytes((answer == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\n"
							+ "Content-Type: application/json; charset=utf-8\r\n"
							+ "Content-Length: " + bytes.Length + "\r\n\r\n"));
						stream.Write(bytes);

						if (!headers.TryGetValue("Connection", out value) && !headers.TryGetValue("Proxy-Connection", out value)
							? parts[2] != "HTTP/1.1"
							: value.Equals("close", StringComparison.OrdinalIgnoreCase))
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

		private static List<KeyValuePair<string, string>> DecodeForm(string body)
		{
			var fields = new List<KeyValuePair<string, string>>();
			foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				var equals = pair.IndexOf('=');
				var key = equals < 0 ? pair : pair.Substring(0, equals);
				var value = equals < 0 ? "" : pair.Substring(equals + 1);
				fields.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(key), WebUtility.UrlDecode(value)));
			}
			return fields;
		}
	}
}
