namespace VALNOREN.LauncherLib.Gateways
{
    /// <summary>
    /// Plain struct sent to a function added with AddFunction: its name and the activation status.
    /// </summary>
    public struct ActivatorNotification
    {
        public string Name;

        public ActivatorStatus Status;
    }
}
