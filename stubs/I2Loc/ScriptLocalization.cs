// Stand-in for I2 Localization: term lookup in plain terms files under Resources/.
namespace I2.Loc
{
	public static class ScriptLocalization
	{
		public static string Get(string Term)
		{
			return LocalizationManager.GetTermTranslation(Term);
		}
	}
}
