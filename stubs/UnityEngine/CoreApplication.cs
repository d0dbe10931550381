// Stand-in for Unity's engine: Application, scenes, platform and device info (headless).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum SystemLanguage
	{
		Arabic = 1,
		Chinese = 6,
		Dutch = 9,
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Portuguese = 28,
		Russian = 30,
		Spanish = 34,
		Turkish = 37,
		Unknown = 42
	}

	public static class Application
	{
		private static string s_persistentDataPath;
		private static string s_loadedLevelName = "";
		private static int s_loadedLevel = -1;

		public static bool isEditor
		{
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
			get { return "1.0"; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static NetworkReachability internetReachability
		{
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

		public static string loadedLevelName
		{
			get { return s_loadedLevelName; }
		}

		public static int loadedLevel
		{
			get { return s_loadedLevel; }
		}

		public static void LoadLevel(string name)
		{
			SceneLoading.Load(name);
		}

		public static void LoadLevel(int index)
		{
			SceneLoading.Load(SceneLoading.NameAt(index));
		}

		public static void OpenURL(string url)
		{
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

		internal static void SetLoadedLevel(string name, int index)
		{
			s_loadedLevelName = name ?? "";
			s_loadedLevel = index;
		}

		internal static void ResetState()
		{
			s_persistentDataPath = null;
			s_loadedLevelName = "";
			s_loadedLevel = -1;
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
		internal static string NameAt(int index)
		{
			int i = 0;
			foreach (string key in EngineHost.Scenes.Keys)
			{
				if (i == index)
				{
					return key;
				}
				i++;
			}
			return "#" + index;
		}

		internal static int IndexOf(string name)
		{
			int i = 0;
			foreach (string key in EngineHost.Scenes.Keys)
			{
				if (key == name)
				{
					return i;
				}
				i++;
			}
			return -1;
		}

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
			Application.SetLoadedLevel(name, IndexOf(name));
			start();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		private readonly string m_name;
		private readonly int m_buildIndex;

		internal Scene(string name, int buildIndex)
		{
			m_name = name;
			m_buildIndex = buildIndex;
		}

		public string name
		{
			get { return m_name; }
		}

		public int buildIndex
		{
			get { return m_buildIndex; }
		}

		public bool isLoaded
		{
			get { return m_name != null; }
		}
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene(Application.loadedLevelName, Application.loadedLevel);
		}

		public static void LoadScene(string sceneName)
		{
			SceneLoading.Load(sceneName);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			SceneLoading.Load(SceneLoading.NameAt(sceneBuildIndex));
		}
	}
}
