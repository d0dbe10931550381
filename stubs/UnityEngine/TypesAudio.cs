// Stand-in for Unity's engine: audio sources and clips (headless: play state is tracked, nothing is heard).
namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic = 0
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// This stays 0, so non-looping sources never play; Unity reports the clip's real length.
		/// </summary>
		private float m_Length;

		public float length { get { return m_Length; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public int priority = 128;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;

		private bool m_Started;
		private float m_StartTime;

		public bool isPlaying
		{
			get
			{
				if (!m_Started || clip == null)
				{
					return false;
				}
				if (loop)
				{
					return true;
				}
				return Time.time - m_StartTime < clip.length;
			}
		}

		public void Play()
		{
			m_Started = true;
			m_StartTime = Time.time;
		}

		public void Stop()
		{
			m_Started = false;
		}
	}
}
