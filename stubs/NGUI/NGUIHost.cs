// Stand-in for the player's hand on NGUI widgets: set a toggle or slider, drag an item onto a surface.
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

		/// <summary>
		/// Drags the UIDragDropItem at from and releases it over the object at to (over nothing
		/// when to is empty).
		/// </summary>
		public static void Drag(string from, string to)
		{
			UIDragDropItem item = NGUITools.FindOn<UIDragDropItem>(FindWidgetObject(from));
			if (item == null)
			{
				throw new InvalidOperationException("no UIDragDropItem at " + from);
			}
			GameObject surface = string.IsNullOrEmpty(to) ? null : FindWidgetObject(to);
			EngineLoop.QueueHostAction(() => item.Drag(surface));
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
