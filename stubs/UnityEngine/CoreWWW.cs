// Stand-in for Unity's engine: WWW doing real HTTP against GAME_SERVER (unreachable without it).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		private static readonly List<WWW> s_inFlight = new List<WWW>();

		private readonly string m_url;
		private Task m_task;
		private volatile bool m_done;
		private string m_error;
		private byte[] m_bytes = new byte[0];
		private Dictionary<string, string> m_responseHeaders = new Dictionary<string, string>();

		public WWW(string url)
			: this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_url = url;
			string target = RewriteUrl(url);
			if (target == null)
			{
				Finish("Network unreachable", null, null);
				return;
			}
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, target);
			}
			catch (Exception e)
			{
				Finish("Malformed URL: " + e.Message, null, null);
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
					Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
					{
						headers[h.Key] = string.Join(", ", h.Value);
					}
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
					{
						headers[h.Key] = string.Join(", ", h.Value);
					}
					string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
					Finish(error, body, headers);
				}
			}
			catch (Exception e)
			{
				Finish(e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host: " + e.Message, null, null);
			}
			finally
			{
				request.Dispose();
			}
		}

		private void Finish(string error, byte[] body, Dictionary<string, string> headers)
		{
			m_error = error;
			if (body != null)
			{
				m_bytes = body;
			}
			if (headers != null)
			{
				m_responseHeaders = headers;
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

		public string url
		{
			get { return m_url; }
		}

		public bool isDone
		{
			get { return m_done; }
		}

		public float progress
		{
			get { return m_done ? 1f : 0f; }
		}

		public override bool keepWaiting
		{
			get { return !m_done; }
		}

		public string error
		{
			get { return m_done ? m_error : null; }
		}

		public byte[] bytes
		{
			get { return m_done ? m_bytes : new byte[0]; }
		}

		public string text
		{
			get
			{
				if (!m_done)
				{
					return "";
				}
				int start = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_bytes, start, m_bytes.Length - start);
			}
		}

		public Dictionary<string, string> responseHeaders
		{
			get { return m_done ? m_responseHeaders : new Dictionary<string, string>(); }
		}

		public void Dispose()
		{
		}
	}
}
