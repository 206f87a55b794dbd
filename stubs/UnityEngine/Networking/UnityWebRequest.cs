// Stand-in for the engine's UnityWebRequest (UnityEngine.Networking): real HTTP over HttpClient,
// through the proxy named by HTTP_PROXY when it is set, and directly otherwise.
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		private string method;
		private byte[] uploadData;
		private string contentType;
		private bool networkError;

		public int timeout { get; set; }

		public string url { get; private set; }

		public string error { get; private set; }

		public long responseCode { get; private set; }

		public DownloadHandler downloadHandler { get; private set; }

		public bool isNetworkError { get { return networkError; } }

		public bool isHttpError { get { return responseCode >= 400; } }

		public static UnityWebRequest Post(string url, WWWForm form)
		{
			return new UnityWebRequest
			{
				url = url,
				method = "POST",
				uploadData = form.data,
				contentType = "application/x-www-form-urlencoded",
				downloadHandler = new DownloadHandler()
			};
		}

		/// <summary>
		/// Starts the request; the operation is done when the answer, or the failure, is in. The
		/// proxy variable is read here, on each call.
		/// </summary>
		public AsyncOperation Send()
		{
			var proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
			return new AsyncOperation { task = Task.Run(() => Run(proxy)) };
		}

		/// <summary>
		/// Nothing is held past the answer here, so there is nothing to release.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Never faults: a failure to get any answer is kept as a network error with the
		/// exception's message.
		/// </summary>
		private async Task Run(string proxy)
		{
			try
			{
				var handler = string.IsNullOrEmpty(proxy)
					? new HttpClientHandler { UseProxy = false }
					: new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true };
				using (var client = new HttpClient(handler))
				using (var request = new HttpRequestMessage(new HttpMethod(method), url))
				{
					client.Timeout = timeout > 0 ? TimeSpan.FromSeconds(timeout) : System.Threading.Timeout.InfiniteTimeSpan;
					if (uploadData != null)
					{
						request.Content = new ByteArrayContent(uploadData);
						request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
					}
					using (var response = await client.SendAsync(request).ConfigureAwait(false))
					{
						var body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						responseCode = (long)response.StatusCode;
						if (downloadHandler != null)
						{
							downloadHandler.data = body;
						}
						if (responseCode >= 400)
						{
							error = string.Format("HTTP/{0}.{1} {2} {3}", response.Version.Major, response.Version.Minor, responseCode, response.ReasonPhrase);
						}
					}
				}
			}
			catch (Exception e)
			{
				networkError = true;
				error = e.Message;
			}
		}
	}

	public class DownloadHandler
	{
		/// <summary>
		/// The body as received; null until an answer arrives.
		/// </summary>
		public byte[] data { get; internal set; }

		/// <summary>
		/// The body as UTF-8; "" when there is none, as in the engine.
		/// </summary>
		public string text
		{
			get { return data == null || data.Length == 0 ? "" : Encoding.UTF8.GetString(data); }
		}
	}
}
