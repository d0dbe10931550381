/*
 * Reads a data file bundled in Resources and decrypts it only when the flag is set and the data is
 * not empty.
 */
using ZalreLia.Utilities;

namespace ZalreLia.GameVariables
{
	public static class JsonSchema
	{
		public static string GetLocalFileData(string fileName, bool isLocalFileEncrypted)
		{
			string data = Util.ReadFileFromResourceFolder(fileName);
			if (isLocalFileEncrypted && !string.IsNullOrEmpty(data))
			{
				return CryptoUtil.DecryptData(data);
			}
			return data;
		}
	}
}
