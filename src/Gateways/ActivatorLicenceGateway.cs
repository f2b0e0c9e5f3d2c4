namespace VALNOREN.LauncherLib.Gateways
{
    /// <summary>
    /// Entry points for native callers. The delegate types match the static methods' signatures.
    /// </summary>
    public static class ActivatorLicenceGateway
    {
        public delegate ActivatorStatus ActivateClient(ActivatorCommand activatorCommand);

        public delegate void ActivatorStatusChanged(ActivatorNotification notification);

        public static ActivatorStatus ExecuteActivateclient(ActivatorCommand activatorCommand)
        {
            return default;
        }

        public static void ShowActivationdialog()
        {

        }

        public static void AddFunction(string name, ActivatorStatusChanged activatorStatusChanged)
        {
            
        }
    }
}
