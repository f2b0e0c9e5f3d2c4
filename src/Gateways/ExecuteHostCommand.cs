namespace VALNOREN.LauncherLib.Gateways
{
    /// <summary>
    /// Plain struct passed in from native callers: the assemblies the host loads, in order.
    /// </summary>
    public struct ExecuteHostCommand
    {
        public AsmInfo[] HostAsmInfos;
    }
}
