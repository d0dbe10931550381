// Stand-in for I2 Localization: the component that re-translates its label when the language changes, and when it is shown after a change made while it was hidden.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public class Localize : MonoBehaviour
	{
		public string mTerm = string.Empty;

		string m_Language = LocalizationManager.CurrentLanguage;

		static readonly List<Localize> s_Active = new List<Localize>();

		void OnEnable()
		{
			if (!s_Active.Contains(this))
			{
				s_Active.Add(this);
			}
			if (m_Language != LocalizationManager.CurrentLanguage)
			{
				OnLocalize();
			}
		}

		void OnDisable()
		{
			s_Active.Remove(this);
		}

		public void OnLocalize()
		{
			if (!enabled || string.IsNullOrEmpty(mTerm))
			{
				return;
			}
			m_Language = LocalizationManager.CurrentLanguage;
			UILabel label = GetComponent<UILabel>();
			if (label != null)
			{
				label.text = ScriptLocalization.Get(mTerm);
			}
		}

		internal static void LocalizeAll()
		{
			Localize[] active = s_Active.ToArray();
			for (int i = 0; i < active.Length; i++)
			{
				if (active[i] != null)
				{
					active[i].OnLocalize();
				}
			}
		}
	}
}
