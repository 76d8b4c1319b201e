// Stand-in for the Unity engine: WWW and WWWForm, real HTTP requests (GAME_SERVER points https://game-server.example elsewhere).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		const string ServerPrefix = "https://game-server.example";
		static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseCookies = false });
		static readonly List<Task> inFlight = new List<Task>();

		volatile bool done;
		string body = "";

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		public string text { get { return done ? body : ""; } }
		/// <summary>Header names upper-case, as Unity gives them (SET-COOKIE …); empty until done.</summary>
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null) { }

		/// <summary>GET, or POST of postData (form url-encoded) when given; the headers are sent as they are.</summary>
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			var server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (!string.IsNullOrEmpty(server) && url.StartsWith(ServerPrefix)) url = server.TrimEnd('/') + url.Substring(ServerPrefix.Length);
			this.url = url;
			var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
				foreach (var h in headers)
					if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
					{
						request.Content.Headers.Remove(h.Key);
						request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
			var task = Send(request);
			lock (inFlight) inFlight.Add(task);
		}

		async Task Send(HttpRequestMessage request)
		{
			var result = new Dictionary<string, string>();
			try
			{
				using (var response = await client.SendAsync(request))
				{
					foreach (var h in response.Headers.Concat(response.Content.Headers))
						result[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					body = await response.Content.ReadAsStringAsync();
				}
			}
			catch (Exception)
			{
				body = "";
			}
			responseHeaders = result;
			done = true;
		}

		/// <summary>Waits (real time, up to 10 s in all) for every request in flight to end; the engine calls it before each frame.</summary>
		internal static void WaitInFlight()
		{
			Task[] tasks;
			lock (inFlight) { tasks = inFlight.ToArray(); inFlight.Clear(); }
			if (tasks.Length > 0) Task.WaitAll(tasks, TimeSpan.FromSeconds(10));
		}

		public void Dispose() { }
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();
		public void AddField(string fieldName, string value) { fields.Add(WebUtility.UrlEncode(fieldName) + "=" + WebUtility.UrlEncode(value)); }
		/// <summary>The fields url-encoded (application/x-www-form-urlencoded).</summary>
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
	}
}
