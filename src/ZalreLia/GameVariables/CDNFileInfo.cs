/*
 * Holds the download state of one file listed in the game variables reply.
 */
namespace ZalreLia.GameVariables
{
	public class CDNFileInfo
	{
		public string name;
		public bool isRequiredOnLaunch;
		public bool isFileDownloaded;
		public bool isFileChangedOnServer;
	}
}
