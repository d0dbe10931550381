// Stand-in for Master Audio: sound groups, buses and playlists tracked by name; nothing is heard (headless).
using System.Collections.Generic;
using UnityEngine;

public static class MasterAudio
{
	public class Playlist
	{
	}

	static readonly Dictionary<string, Playlist> s_Playlists = new Dictionary<string, Playlist>();
	static readonly Dictionary<string, float> s_BusVolumes = new Dictionary<string, float>();
	static readonly HashSet<string> s_PausedBuses = new HashSet<string>();
	static readonly HashSet<string> s_PlayingGroups = new HashSet<string>();
	static float s_PlaylistMasterVolume = 1f;

	public static float PlaylistMasterVolume
	{
		get { return s_PlaylistMasterVolume; }
		set { s_PlaylistMasterVolume = Mathf.Clamp01(value); }
	}

	/// <summary>
	/// Only records the group name and logs it, and nothing plays; Master Audio plays a variation
	/// from that sound group.
	/// </summary>
	public static bool PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
	{
		if (string.IsNullOrEmpty(sType))
		{
			return false;
		}
		s_PlayingGroups.Add(sType);
		Debug.Log("MasterAudio.PlaySound " + sType + (string.IsNullOrEmpty(variationName) ? string.Empty : "/" + variationName));
		return true;
	}

	public static void StopAllOfSound(string sType)
	{
		s_PlayingGroups.Remove(sType);
	}

	public static void SetBusVolumeByName(string busName, float newVolume)
	{
		s_BusVolumes[busName] = Mathf.Clamp01(newVolume);
	}

	public static void UnpauseBus(string busName)
	{
		s_PausedBuses.Remove(busName);
	}

	/// <summary>
	/// Here any non-empty name gets a new empty playlist; Master Audio looks the name up among the
	/// playlists set up on its object.
	/// </summary>
	public static Playlist GrabPlaylist(string playlistName)
	{
		if (string.IsNullOrEmpty(playlistName))
		{
			return null;
		}
		Playlist playlist;
		if (!s_Playlists.TryGetValue(playlistName, out playlist))
		{
			playlist = new Playlist();
			s_Playlists[playlistName] = playlist;
		}
		return playlist;
	}

	public static void StopAllPlaylists()
	{
		foreach (PlaylistController controller in PlaylistController.Instances)
		{
			controller.StopPlaylist();
		}
	}

	public static void PausePlaylist()
	{
		foreach (PlaylistController controller in PlaylistController.Instances)
		{
			controller.PausePlaylist();
		}
	}

	public static void ResumePlaylist()
	{
		foreach (PlaylistController controller in PlaylistController.Instances)
		{
			controller.ResumePlaylist();
		}
	}
}
