/*
 * Plain data holders for command-line switch parsing: a switch's presence, minus flag, trailing
 * strings and index, a switch identifier paired with a post-string mode, and a set of
 * sub-characters.
 */
using System.Collections;
using SevenZip.CommandLineParser;

namespace SevenZip.CommandLineParser
{
	public class SwitchResult
	{
		public bool ThereIs;
		public bool WithMinus;
		public ArrayList PostStrings = new ArrayList();
		public int PostCharIndex;

		public SwitchResult() { ThereIs = false; }
	}


	public class CommandForm
	{
		public string IDString = "";
		public bool PostStringMode;

		public CommandForm(string idString, bool postStringMode)
		{
			IDString = idString;
			PostStringMode = postStringMode;
		}
	}

	class CommandSubCharsSet
	{
		public string Chars = "";
		public bool EmptyAllowed;
	}
}
