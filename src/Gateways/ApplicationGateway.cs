using System.Collections.Generic;

using VALNOREN.LauncherLib.AppHost;

namespace VALNOREN.LauncherLib.Gateways
{
    /// <summary>
    /// Host control entry points for native callers. Each delegate mirrors one static method.
    /// </summary>
    public static class ApplicationGateway
    {
        public delegate bool StartApplicationHost(ExecuteHostCommand executeHostCommand);

        public delegate bool InitApplication(ExecuteHostCommand executeHostCommand);

        public delegate bool SincronizeApplication(ExecuteHostCommand executeHostCommand);

        public delegate bool RegistreAsm(AsmInfo asmInfo);

        public delegate AsmInfo GetAsmInfo(string name);

        private static readonly Dictionary<string, AsmInfo> hostAsmInfos = new Dictionary<string, AsmInfo>();

        /// <summary>
        /// ApplicationHost.ExecuteHost returns at its first await, so true is returned before the web
        /// host is running.
        /// </summary>
        public static bool ExecuteHost(ExecuteHostCommand executeHostCommand)
        {
            ApplicationHost.ExecuteHost();
            return true;
        }

        public static bool InitAppHost(ExecuteHostCommand executeHostCommand)
        {

            // Loads the command's assemblies in their listed order.
            foreach (var item in executeHostCommand.HostAsmInfos)
            {
                ApplicationHost.LoadAssembly(item.Data);
            }

            return true;
        }

        public static bool SincronizeAppHost(ExecuteHostCommand executeHostCommand)
        {
            return true;
        }

        /// <summary>
        /// Keeps the assembly info under its name; a later one under the same name replaces it.
        /// </summary>
        public static bool RegistreHostAsm(AsmInfo asmInfo)
        {
            hostAsmInfos[asmInfo.Name] = asmInfo;
            return true;
        }

        /// <summary>
        /// The assembly info kept under the name, or default where none is.
        /// </summary>
        public static AsmInfo GetHostAsmInfo(string name)
        {
            return hostAsmInfos.GetValueOrDefault(name);
        }
    }
}
