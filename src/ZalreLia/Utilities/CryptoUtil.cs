/*
 * Decodes Base64 text to a UTF-8 string and returns null for null, empty or malformed input.
 */
using System;
using System.Text;

namespace ZalreLia.Utilities
{
	public static class CryptoUtil
	{
		public static string DecryptData(string encryptedData)
		{
			if (string.IsNullOrEmpty(encryptedData))
			{
				return null;
			}
			try
			{
				// Trim drops surrounding whitespace, such as a trailing newline, which would
				// otherwise fail the Base64 parse.
				return Encoding.UTF8.GetString(Convert.FromBase64String(encryptedData.Trim()));
			}
			catch (FormatException)
			{
				ZalreLiaLogs.Log("CryptoUtil.DecryptData()->>Data is not in the expected format");
				return null;
			}
		}
	}
}
