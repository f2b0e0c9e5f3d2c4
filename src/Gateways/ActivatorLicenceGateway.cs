using System.Collections.Generic;

using VALNOREN.LauncherLib.AppHost;
using VALNOREN.LauncherLib.Services;
using VALNOREN.Services.License.Activator;

namespace VALNOREN.LauncherLib.Gateways
{
    /// <summary>
    /// Entry points for native callers. The delegate types match the static methods' signatures.
    /// </summary>
    public static class ActivatorLicenceGateway
    {
        public delegate ActivatorStatus ActivateClient(ActivatorCommand activatorCommand);

        public delegate void ActivatorStatusChanged(ActivatorNotification notification);

        private static readonly Dictionary<string, ActivatorStatusChanged> functions = new Dictionary<string, ActivatorStatusChanged>();

        /// <summary>
        /// Activates with the command's data and notifies every added function of the status.
        /// </summary>
        public static ActivatorStatus ExecuteActivateclient(ActivatorCommand activatorCommand)
        {
            var state = ApplicationHost.LicenceValidatorManagement.ActivateClient(activatorCommand.Data).GetAwaiter().GetResult();
            var status = new ActivatorStatus { IsActivated = state == ActivateState.Activated, Status = (int)state };
            foreach (var function in functions)
            {
                function.Value(new ActivatorNotification { Name = function.Key, Status = status });
            }
            return status;
        }

        /// <summary>
        /// Runs the sign-in on an STA thread, the thread the sign-in window needs (Windows only).
        /// </summary>
        public static void ShowActivationdialog()
        {
            Executor.TaskRunSTA(ApplicationHost.LicenceValidatorManagement.OpenAuthentication).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Keeps the function under its name; a later one under the same name replaces it.
        /// </summary>
        public static void AddFunction(string name, ActivatorStatusChanged activatorStatusChanged)
        {
            functions[name] = activatorStatusChanged;
        }
    }
}
