namespace VALNOREN.LauncherLib.Gateways
{
    /// <summary>
    /// Command that names an action. Its payload is always default(T).
    /// </summary>
    public class LicenseCommand<T> : ICommand<T>
    {
        public string ActionName {get; set;}

        public T Command => default;
    }
}
