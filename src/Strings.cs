/*
 * Helpers that turn text into enum values and scene enums into scene names.
 */
using System;

public static class Strings
{
	public static T ParseEnum<T>(T defaultValue, string value) where T : struct
	{
		if (string.IsNullOrEmpty(value))
		{
			return defaultValue;
		}
		T result;
		// Matching ignores case and surrounding spaces. Text that does not match falls back to
		// defaultValue.
		if (Enum.TryParse<T>(value.Trim(), true, out result))
		{
			return result;
		}
		return defaultValue;
	}

	public static string GetSceneString(eScenes scene)
	{
		switch (scene)
		{
			case eScenes.MENU_SCENE:
				return eArena.GameMenu.ToString();
			case eScenes.LOADING_SCENE:
				return "Loading";
			default:
				return scene.ToString().ToLower();
		}
	}
}
