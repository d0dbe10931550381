// Stand-in for I2 Localization: current language and the terms files ("term,text" per line).
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		const string DefaultLanguage = "English";
		const string TermsResource = "I2Terms";

		static string s_CurrentLanguage = DefaultLanguage;
		static readonly Dictionary<string, Dictionary<string, string>> s_TermsByResource = new Dictionary<string, Dictionary<string, string>>();

		public static string CurrentLanguage
		{
			get { return s_CurrentLanguage; }
			set
			{
				// Any language name is accepted in this stub, unlike I2, which ignores languages
				// its sources lack.
				string language = string.IsNullOrEmpty(value) ? DefaultLanguage : value;
				if (language == s_CurrentLanguage)
				{
					return;
				}
				s_CurrentLanguage = language;
				Localize.LocalizeAll();
			}
		}

		public static string GetTermTranslation(string Term)
		{
			if (string.IsNullOrEmpty(Term))
			{
				return Term;
			}
			string text;
			if (s_CurrentLanguage != DefaultLanguage && GetTerms(TermsResource + "_" + s_CurrentLanguage).TryGetValue(Term, out text))
			{
				return text;
			}
			if (GetTerms(TermsResource).TryGetValue(Term, out text))
			{
				return text;
			}
			return Term;
		}

		static Dictionary<string, string> GetTerms(string resourceName)
		{
			Dictionary<string, string> terms;
			if (s_TermsByResource.TryGetValue(resourceName, out terms))
			{
				return terms;
			}
			terms = new Dictionary<string, string>();
			TextAsset asset = Resources.Load<TextAsset>(resourceName);
			if (asset != null && asset.text != null)
			{
				Parse(asset.text, terms);
			}
			s_TermsByResource[resourceName] = terms;
			return terms;
		}

		static void Parse(string content, Dictionary<string, string> terms)
		{
			string[] lines = content.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].TrimEnd('\r');
				int comma = line.IndexOf(',');
				if (comma <= 0)
				{
					continue;
				}
				string term = line.Substring(0, comma).Trim();
				string text = line.Substring(comma + 1).Replace("\\n", "\n");
				terms[term] = text;
			}
		}
	}
}
