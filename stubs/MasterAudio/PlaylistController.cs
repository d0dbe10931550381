// Stand-in for Master Audio: a playlist controller that tracks its playlist and play state (headless).
using System.Collections.Generic;
using UnityEngine;

public class PlaylistController : MonoBehaviour
{
	public enum AudioPlayState
	{
		Stopped,
		Playing,
		Paused,
	}

	static readonly List<PlaylistController> s_Instances = new List<PlaylistController>();

	MasterAudio.Playlist m_CurrentPlaylist;
	AudioPlayState m_State = AudioPlayState.Stopped;

	internal static IList<PlaylistController> Instances
	{
		get { return s_Instances.ToArray(); }
	}

	public AudioPlayState PlaylistState
	{
		get { return m_State; }
	}

	/// <summary>
	/// An unknown name makes a new controller object here; Master Audio returns null for it.
	/// </summary>
	public static PlaylistController InstanceByName(string playerName)
	{
		for (int i = 0; i < s_Instances.Count; i++)
		{
			if (s_Instances[i] != null && s_Instances[i].name == playerName)
			{
				return s_Instances[i];
			}
		}
		GameObject go = new GameObject(playerName);
		return go.AddComponent<PlaylistController>();
	}

	void Awake()
	{
		if (!s_Instances.Contains(this))
		{
			s_Instances.Add(this);
		}
	}

	void OnDestroy()
	{
		s_Instances.Remove(this);
	}

	/// <summary>
	/// Only the state changes here; Master Audio starts the playlist's first clip.
	/// </summary>
	public void ChangePlaylist(string playlistName, bool playFirstClip = true)
	{
		m_CurrentPlaylist = MasterAudio.GrabPlaylist(playlistName);
		m_State = m_CurrentPlaylist != null && playFirstClip ? AudioPlayState.Playing : AudioPlayState.Stopped;
		Debug.Log("PlaylistController " + name + ": " + playlistName + " " + m_State);
	}

	public void PausePlaylist()
	{
		if (m_State == AudioPlayState.Playing)
		{
			m_State = AudioPlayState.Paused;
		}
	}

	public void ResumePlaylist()
	{
		if (m_State == AudioPlayState.Paused)
		{
			m_State = AudioPlayState.Playing;
		}
	}

	public void StopPlaylist()
	{
		m_State = AudioPlayState.Stopped;
	}
}
