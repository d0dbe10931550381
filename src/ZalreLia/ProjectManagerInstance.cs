/*
 * Builds the shared PluginsManager on the first GetInstance call and runs InitilizePlugins on it;
 * PluginsManager.selectedProject is read only at that first call.
 */
namespace ZalreLia
{
	internal partial class ProjectManager
	{
		private static PluginsManager m_Instance;

		internal static PluginsManager GetInstance()
		{
			if (m_Instance == null)
			{
				m_Instance = new PluginsManager();
				InitilizePlugins(m_Instance, PluginsManager.selectedProject);
			}
			return m_Instance;
		}
	}
}
