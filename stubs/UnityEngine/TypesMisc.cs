// Stand-in for Unity's engine: screen, immediate-mode GUI, Android bridge and asset bundles (headless).

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720 here; Unity reports the actual display size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum TextAnchor
	{
		MiddleCenter
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public bool wordWrap;
		public bool stretchWidth;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			if (other != null)
			{
				alignment = other.alignment;
				wordWrap = other.wordWrap;
				stretchWidth = other.stretchWidth;
			}
		}
	}

	public sealed class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		private static GUISkin s_Skin = new GUISkin();

		public static GUISkin skin
		{
			get { return s_Skin; }
			set { s_Skin = value ?? new GUISkin(); }
		}

		internal static readonly System.Collections.Generic.List<string> s_Buttons = new System.Collections.Generic.List<string>();
		internal static string s_Pressed;

		public static void Label(Rect position, string text, GUIStyle style)
		{
		}

		/// <summary>
		/// This returns true once when s_Pressed matches the trimmed caption, unlike Unity, where a
		/// click does.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			string caption = (text ?? "").Trim();
			s_Buttons.Add(caption);
			if (s_Pressed != null && s_Pressed == caption)
			{
				s_Pressed = null;
				return true;
			}
			return false;
		}
	}

	public class AndroidJavaObject
	{
		private readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
			Debug.Log("AndroidJavaObject: no device, '" + className + "' not created");
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaObject: no device, " + m_ClassName + "." + methodName + " not called");
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return default(T);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Call(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return default(T);
		}

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("AndroidJavaObject: no device, " + m_ClassName + "." + fieldName + " not read");
			return default(T);
		}

		public void SetStatic<T>(string fieldName, T value)
		{
			Debug.Log("AndroidJavaObject: no device, " + m_ClassName + "." + fieldName + " not set");
		}
	}

	public struct LayerMask
	{
		private static readonly System.Collections.Generic.List<string> s_Names = new System.Collections.Generic.List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
			{
				return -1;
			}
			int layer = s_Names.IndexOf(layerName);
			// An unknown name is added as a new layer here, unlike Unity, which returns -1 for an
			// undefined layer.
			if (layer < 0 && !string.IsNullOrEmpty(layerName) && s_Names.Count < 32)
			{
				s_Names.Add(layerName);
				layer = s_Names.Count - 1;
			}
			return layer;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
			: base(className)
		{
		}
	}

	public class AssetBundle : Object
	{
	}
}
