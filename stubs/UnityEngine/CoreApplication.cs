// Stand-in for Unity's engine: Application, scenes, platform and device info (headless).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android = 11,
		LinuxEditor = 16
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum SystemLanguage
	{
		English = 10
	}

	public static class Application
	{
		private static string s_persistentDataPath;

		public static bool isEditor
		{
			// This stub always gives true, whereas Unity gives true only when running inside the
			// editor.
			get { return true; }
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxEditor; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		public static string version
		{
			// This is a fixed string, unlike Unity, which returns the version set in the player
			// settings.
			get { return "1.0"; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static NetworkReachability internetReachability
		{
			// The GAME_SERVER environment variable decides this value, not the device's network as
			// in Unity.
			get { return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static string persistentDataPath
		{
			get
			{
				if (s_persistentDataPath == null)
				{
					ResolveDataPath();
				}
				return s_persistentDataPath;
			}
		}

		internal static void ResolveDataPath()
		{
			string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
			if (string.IsNullOrEmpty(dir))
			{
				dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game_data");
			}
			Directory.CreateDirectory(dir);
			s_persistentDataPath = dir;
		}

		public static void LoadLevel(string name)
		{
			SceneLoading.Load(name);
		}

		public static void OpenURL(string url)
		{
			// The URL is only logged and recorded, whereas Unity hands it to the system to open.
			Debug.Log("Application.OpenURL: " + url);
			EngineHost.OpenedUrls.Add(url);
		}

		public static void Quit()
		{
			if (EngineHost.QuitRequested)
			{
				return;
			}
			EngineHost.QuitRequested = true;
			foreach (MonoBehaviour mb in EngineLoop.s_behaviours.ToArray())
			{
				if (!mb.m_isDestroyed && mb.m_awoken)
				{
					EngineLoop.CallLifecycle(mb, "OnApplicationQuit");
				}
			}
		}

		internal static void ResetState()
		{
			s_persistentDataPath = null;
			targetFrameRate = -1;
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				string seed = Environment.MachineName + "/" + Environment.UserName;
				using (SHA1 sha = SHA1.Create())
				{
					byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(seed));
					StringBuilder sb = new StringBuilder();
					foreach (byte b in hash)
					{
						sb.Append(b.ToString("x2"));
					}
					return sb.ToString();
				}
			}
		}
	}

	internal static class SceneLoading
	{
		internal static void Load(string name)
		{
			Action start;
			if (name == null || !EngineHost.Scenes.TryGetValue(name, out start))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the scene table.");
				return;
			}
			if (EngineLoop.s_inFrame)
			{
				EngineLoop.s_pendingSceneLoad = () => LoadNow(name, start);
			}
			else
			{
				LoadNow(name, start);
			}
		}

		private static void LoadNow(string name, Action start)
		{
			foreach (GameObject root in SceneRegistry.s_roots.ToArray())
			{
				if (!root.m_dontDestroyOnLoad)
				{
					EngineLoop.DestroyNow(root);
				}
			}
			start();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			SceneLoading.Load(sceneName);
		}
	}
}
