namespace VALNOREN.LauncherLib.Gateways
{
    /// <summary>
    /// Activation data passed in from native callers.
    /// </summary>
    public struct ActivatorCommand
    {
        public byte[] Data;
    }
}
