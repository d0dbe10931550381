/*
 * Every load goes through Resources. The bundle argument is accepted but not used, and unloading
 * frees unused assets.
 */
using System;
using UnityEngine;

public static class AssetBundles
{
	public static UnityEngine.Object LoadResource(string path)
	{
		return Resources.Load(path);
	}

	public static UnityEngine.Object LoadResource(string path, Type type)
	{
		// A null type loads with no type filter.
		if (type == null)
		{
			return Resources.Load(path);
		}
		return Resources.Load(path, type);
	}

	public static UnityEngine.Object LoadResource(string path, AssetBundle bundle, Type type)
	{
		return LoadResource(path, type);
	}

	public static AnimationClip LoadAnimClipFromAssetBunddle(string path, string clipName)
	{
		AnimationClip clip = Resources.Load(path, typeof(AnimationClip)) as AnimationClip;
		// A clip is renamed only when it was found and a name is given.
		if (clip != null && !string.IsNullOrEmpty(clipName))
		{
			clip.name = clipName;
		}
		return clip;
	}

	public static void UnloadAssetBundles()
	{
		Resources.UnloadUnusedAssets();
	}
}
