// Stand-in for Unity's engine: System.Net web requests that the game builds go to GAME_SERVER, as WWW does (unreachable without it).
using System;
using System.Net;

namespace UnityEngine
{
	internal sealed class ServerWebRequestCreator : IWebRequestCreate
	{
		internal static void Register()
		{
#pragma warning disable SYSLIB0014
			WebRequest.RegisterPrefix("http://", new ServerWebRequestCreator());
			WebRequest.RegisterPrefix("https://", new ServerWebRequestCreator());
#pragma warning restore SYSLIB0014
		}

		public WebRequest Create(Uri uri)
		{
			string target = WWW.RewriteUrl(uri.OriginalString);
			if (target == null)
			{
				throw new WebException("Network unreachable", WebExceptionStatus.ConnectFailure);
			}
#pragma warning disable SYSLIB0014
			return WebRequest.CreateDefault(new Uri(target));
#pragma warning restore SYSLIB0014
		}
	}

	public static partial class EngineHost
	{
		static EngineHost()
		{
			ServerWebRequestCreator.Register();
		}
	}
}
