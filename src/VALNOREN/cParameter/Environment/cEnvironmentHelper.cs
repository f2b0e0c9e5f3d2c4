using System.IO;

namespace VALNOREN.cParameter.Environment
{
    /// <summary>
    /// Folders of the launcher on this machine.
    /// </summary>
    public static class cEnvironmentHelper
    {
        /// <summary>
        /// The launcher's folder under the roaming application data directory, for example
        /// %APPDATA%\Launcher on Windows.
        /// </summary>
        public static string GetApplicationDataFolder()
        {
            return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Launcher");
        }
    }
}
