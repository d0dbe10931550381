// Stand-in for the player's hand on NGUI widgets: set a toggle or slider.
using System;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public static void SetToggle(string path, bool value)
		{
			UIToggle toggle = NGUITools.FindOn<UIToggle>(FindWidgetObject(path));
			if (toggle == null)
			{
				throw new InvalidOperationException("no UIToggle at " + path);
			}
			EngineLoop.QueueHostAction(() => toggle.value = value);
			RunFrames(1);
		}

		public static void SetSlider(string path, float value)
		{
			UIProgressBar bar = NGUITools.FindOn<UIProgressBar>(FindWidgetObject(path));
			if (bar == null)
			{
				throw new InvalidOperationException("no UISlider or UIProgressBar at " + path);
			}
			EngineLoop.QueueHostAction(() => bar.value = value);
			RunFrames(1);
		}

		static GameObject FindWidgetObject(string path)
		{
			GameObject go = FindPath(path);
			if (go == null)
			{
				throw new InvalidOperationException("no object at " + path);
			}
			return go;
		}
	}
}
