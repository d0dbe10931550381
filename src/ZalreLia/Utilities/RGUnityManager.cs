/*
 * Lazily builds one persistent GameObject carrying this component. AddComponent runs Awake at
 * once, which sets m_Instance before the getter returns it. OnDestroy clears it, so the next
 * access builds a new object.
 */
using UnityEngine;

namespace ZalreLia.Utilities
{
	public class RGUnityManager : MonoBehaviour
	{
		private static RGUnityManager m_Instance;

		public static RGUnityManager unityManager
		{
			get
			{
				if (m_Instance == null)
				{
					GameObject managerObject = new GameObject("RGUnityManager");
					DontDestroyOnLoad(managerObject);
					managerObject.AddComponent<RGUnityManager>();
				}
				return m_Instance;
			}
		}

		void Awake()
		{
			m_Instance = this;
		}

		void OnDestroy()
		{
			if (m_Instance == this)
			{
				m_Instance = null;
			}
		}
	}
}
