// Stand-in for the player's hand on NGUI widgets: set a toggle or slider, drag a drag-and-drop item.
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
		/// Picks up the UIDragDropItem at itemPath (a copy of it when it clones on drag) and drops it
		/// on the object at surfacePath, or on nothing when surfacePath is null or empty.
		/// </summary>
		public static void DragDrop(string itemPath, string surfacePath)
		{
			UIDragDropItem item = NGUITools.FindOn<UIDragDropItem>(FindWidgetObject(itemPath));
			if (item == null)
			{
				throw new InvalidOperationException("no UIDragDropItem at " + itemPath);
			}
			GameObject surface = string.IsNullOrEmpty(surfacePath) ? null : FindWidgetObject(surfacePath);
			UIDragDropItem dragged = null;
			EngineLoop.QueueHostAction(() => dragged = item.BeginDrag());
			RunFrames(1);
			EngineLoop.QueueHostAction(() =>
			{
				if (dragged)
				{
					dragged.EndDrag(surface);
				}
			});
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
