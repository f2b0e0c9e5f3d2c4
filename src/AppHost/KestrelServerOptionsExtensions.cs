using System.Security.Cryptography.X509Certificates;

using Microsoft.AspNetCore.Server.Kestrel.Core;


namespace VALNOREN.LauncherLib.AppHost
{
    /// <summary>
    /// Extension point for configuring Kestrel endpoints on the server options.
    /// </summary>
    public static class KestrelServerOptionsExtensions
    {
        public static void ConfigureEndpoints(this KestrelServerOptions options)
        {
        }
    }
}
