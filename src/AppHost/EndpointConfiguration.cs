/*
 * Holds one entry of the HttpServer:Endpoints settings section. ConfigureEndpoints binds it and
 * uses it to pick the listen address, port and scheme, and for https, where to load the
 * certificate from.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System.Security.Cryptography.X509Certificates;

namespace VALNOREN.LauncherLib.AppHost
{
    public class EndpointConfiguration
    {
        public string Host
        {
            get; set;
        }

        /// <summary>
        /// Null gives 443 for https and 80 for anything else.
        /// </summary>
        public int? Port
        {
            get; set;
        }

        public string Scheme
        {
            get; set;
        }

        public string StoreName
        {
            get; set;
        }

        public string StoreLocation
        {
            get; set;
        }

        public string FilePath
        {
            get; set;
        }

        public string Password
        {
            get; set;
        }
    }
}
