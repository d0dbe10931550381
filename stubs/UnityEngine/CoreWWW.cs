// Stand-in for Unity's engine: WWW doing real HTTP against GAME_SERVER (unreachable without it).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		private static readonly List<WWW> s_inFlight = new List<WWW>();

		private Task m_task;
		private volatile bool m_done;
		private string m_error;
		private byte[] m_bytes = new byte[0];

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			// Every request goes to the GAME_SERVER host and keeps only the path and query of the
			// given URL, unlike Unity, which contacts the URL as given.
			string target = RewriteUrl(url);
			if (target == null)
			{
				Finish("Network unreachable", null);
				return;
			}
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, target);
			}
			catch (Exception e)
			{
				Finish("Malformed URL: " + e.Message, null);
				return;
			}
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
			}
			if (headers != null)
			{
				foreach (KeyValuePair<string, string> h in headers)
				{
					if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
					{
						request.Content.Headers.Remove(h.Key);
						request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
			}
			lock (s_inFlight)
			{
				s_inFlight.Add(this);
			}
			m_task = Run(request);
		}

		internal static string RewriteUrl(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(server) || url == null)
			{
				return null;
			}
			server = server.TrimEnd('/');
			int schemeEnd = url.IndexOf("://", StringComparison.Ordinal);
			string rest = url;
			if (schemeEnd >= 0)
			{
				int pathStart = url.IndexOf('/', schemeEnd + 3);
				rest = pathStart >= 0 ? url.Substring(pathStart) : "/";
			}
			else if (!rest.StartsWith("/"))
			{
				rest = "/" + rest;
			}
			return server + rest;
		}

		private async Task Run(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await s_client.SendAsync(request).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
					Finish(error, body);
				}
			}
			catch (Exception e)
			{
				Finish(e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host: " + e.Message, null);
			}
			finally
			{
				request.Dispose();
			}
		}

		private void Finish(string error, byte[] body)
		{
			m_error = error;
			if (body != null)
			{
				m_bytes = body;
			}
			m_done = true;
			lock (s_inFlight)
			{
				s_inFlight.Remove(this);
			}
		}

		internal static void WaitForInFlight()
		{
			Task[] tasks;
			lock (s_inFlight)
			{
				tasks = new Task[s_inFlight.Count];
				for (int i = 0; i < s_inFlight.Count; i++)
				{
					tasks[i] = s_inFlight[i].m_task;
				}
			}
			foreach (Task t in tasks)
			{
				if (t != null)
				{
					try
					{
						t.Wait(TimeSpan.FromSeconds(35));
					}
					catch (AggregateException)
					{
					}
				}
			}
		}

		public override bool keepWaiting
		{
			get { return !m_done; }
		}

		public string error
		{
			get { return m_done ? m_error : null; }
		}

		public string text
		{
			get
			{
				if (!m_done)
				{
					return "";
				}
				return TextAsset.Decode(m_bytes);
			}
		}

		/// <summary>
		/// The body is empty here, so an unfinished request keeps running, unlike Unity, which
		/// aborts the download on Dispose.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
