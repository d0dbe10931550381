using System;
using UnityEngine;

/// <summary>
/// How one crowd clip plays: volume, 3D distances and rolloff, priority, looping, and whether
/// several copies may play at once.
/// </summary>
[Serializable]
public class Crowd_Sound_Specs
{
	public AudioClip soundclip;
	public bool multiplePlay = false;
	public float sound_volume = 1f;
	public float minDist = 1f;
	public float maxDist = 500f;
	public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
	public int priority = 128;
	public bool loop = false;
}
