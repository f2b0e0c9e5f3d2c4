namespace VALNOREN.LauncherLib.Gateways
{
    /// <summary>
    /// Command that names an action and carries a typed payload.
    /// </summary>
    public class LicenseCommand<T> : ICommand<T>
    {
        public string ActionName {get; set;}

        public T Command { get; set; }
    }
}
