namespace VALNOREN.LauncherLib.Gateways
{
    /// <summary>
    /// Plain struct reporting licence state and user to native callers.
    /// </summary>
    public struct LicensesStatus
    {
        public int State;

        public string User;
    }
}
