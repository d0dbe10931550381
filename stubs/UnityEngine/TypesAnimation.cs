// Stand-in for Unity's engine: legacy Animation, clips and curves (headless: a played clip plays for its length; a blank clip lasts one second).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public class AnimationClip : Object
	{
		/// <summary>
		/// Every clip reports one second here, unlike Unity, where the length comes from the clip's
		/// keyframes.
		/// </summary>
		private float m_Length = 1f;

		public WrapMode wrapMode;

		public float length { get { return m_Length; } }
	}

	public class Animation : Behaviour
	{
		private List<string> m_ClipNames = new List<string>();
		private List<AnimationClip> m_Clips = new List<AnimationClip>();
		private string m_PlayingName;
		private float m_StartTime;

		public AnimationClip clip;
		public bool playAutomatically = true;

		public bool Play(string name)
		{
			if (FindClip(name) == null)
			{
				return false;
			}
			m_PlayingName = name;
			m_StartTime = Time.time;
			return true;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null || newName == null)
			{
				return;
			}
			int i = m_ClipNames.IndexOf(newName);
			if (i >= 0)
			{
				m_Clips[i] = clip;
			}
			else
			{
				m_ClipNames.Add(newName);
				m_Clips.Add(clip);
			}
		}

		public void RemoveClip(string clipName)
		{
			if (clipName == null)
			{
				return;
			}
			int i = m_ClipNames.IndexOf(clipName);
			if (i >= 0)
			{
				m_ClipNames.RemoveAt(i);
				m_Clips.RemoveAt(i);
			}
			if (m_PlayingName == clipName)
			{
				m_PlayingName = null;
			}
		}

		private AnimationClip FindClip(string name)
		{
			int i = name != null ? m_ClipNames.IndexOf(name) : -1;
			return i >= 0 ? m_Clips[i] : null;
		}

		public void Stop()
		{
			m_PlayingName = null;
		}

		public void Stop(string name)
		{
			if (m_PlayingName == name)
			{
				m_PlayingName = null;
			}
		}

		public bool IsPlaying(string name)
		{
			if (m_PlayingName == null || m_PlayingName != name)
			{
				return false;
			}
			AnimationClip c = FindClip(m_PlayingName);
			if (c == null)
			{
				return false;
			}
			if (c.wrapMode == WrapMode.Loop || c.wrapMode == WrapMode.PingPong || c.wrapMode == WrapMode.ClampForever)
			{
				return true;
			}
			if (Time.time - m_StartTime >= c.length)
			{
				m_PlayingName = null;
				return false;
			}
			return true;
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve
	{
		private Keyframe[] m_Keys = new Keyframe[0];

		public AnimationCurve(params Keyframe[] keys)
		{
			m_Keys = keys ?? new Keyframe[0];
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		/// <summary>
		/// Keys are joined by straight lines here, unlike Unity, which interpolates between
		/// keyframes with curves built from their tangents. For keys (0,0) and (2,10), time 0.5
		/// gives 2.5.
		/// </summary>
		public float Evaluate(float time)
		{
			if (m_Keys.Length == 0)
			{
				return 0f;
			}
			if (time <= m_Keys[0].time)
			{
				return m_Keys[0].value;
			}
			int last = m_Keys.Length - 1;
			if (time >= m_Keys[last].time)
			{
				return m_Keys[last].value;
			}
			for (int i = 0; i < last; i++)
			{
				Keyframe a = m_Keys[i];
				Keyframe b = m_Keys[i + 1];
				if (time <= b.time)
				{
					float span = b.time - a.time;
					float t = span > 0f ? (time - a.time) / span : 1f;
					return a.value + (b.value - a.value) * t;
				}
			}
			return m_Keys[last].value;
		}
	}
}
