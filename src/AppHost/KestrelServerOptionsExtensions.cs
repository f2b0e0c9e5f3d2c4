/*
 * Binds Kestrel's listen endpoints from configuration. ConfigureEndpoints reads each child of
 * HttpServer:Endpoints, picks the port and the kind of address, and adds TLS to https entries.
 * LoadCertificate supplies the certificate from a certificate store or a PKCS#12 file.
 * IConfiguration is taken from the application services, so this runs inside ConfigureKestrel once
 * those services exist.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;

using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace VALNOREN.LauncherLib.AppHost
{
    public static class KestrelServerOptionsExtensions
    {
        /// <summary>
        /// Listens on each endpoint of the settings section HttpServer:Endpoints. With no such
        /// section Kestrel keeps its default address.
        /// </summary>
        public static void ConfigureEndpoints(this KestrelServerOptions options)
        {
            var configuration = options.ApplicationServices.GetRequiredService<IConfiguration>();
            var endpoints = configuration.GetSection("HttpServer:Endpoints").GetChildren()
                .Select(section => section.Get<EndpointConfiguration>());

            foreach (var endpoint in endpoints)
            {
                // Only the exact lowercase "https" turns on TLS; any other scheme, null included,
                // listens as plain http.
                var https = endpoint.Scheme == "https";
                // For example, an https entry without Port listens on 443, and an http entry with
                // Port 5000 listens on 5000.
                var port = endpoint.Port ?? (https ? 443 : 80);
                Action<ListenOptions> configure = listenOptions =>
                {
                    if (https)
                    {
                        listenOptions.UseHttps(LoadCertificate(endpoint));
                    }
                };

                // "localhost" binds the loopback addresses and a literal IP binds that address.
                // Any other host, including a host name or null, listens on every address.
                if (endpoint.Host == "localhost")
                {
                    options.ListenLocalhost(port, configure);
                }
                else if (IPAddress.TryParse(endpoint.Host, out var address))
                {
                    options.Listen(address, port, configure);
                }
                else
                {
                    options.ListenAnyIP(port, configure);
                }
            }
        }

        /// <summary>
        /// The certificate from the store (found by the host as subject), or else from the file.
        /// </summary>
        private static X509Certificate2 LoadCertificate(EndpointConfiguration endpoint)
        {
            // Both store settings must be set for the store to be used, and StoreLocation must
            // parse as a StoreLocation value or Enum.Parse throws.
            if (endpoint.StoreName != null && endpoint.StoreLocation != null)
            {
                using var store = new X509Store(endpoint.StoreName, Enum.Parse<StoreLocation>(endpoint.StoreLocation));
                store.Open(OpenFlags.ReadOnly);
                // Matches the endpoint's host against subject names, including certificates that
                // fail validation. With several matches the first is used.
                var certificates = store.Certificates.Find(X509FindType.FindBySubjectName, endpoint.Host, validOnly: false);
                if (certificates.Count == 0)
                {
                    throw new InvalidOperationException($"No certificate for {endpoint.Host} in the store {endpoint.StoreName}.");
                }
                return certificates[0];
            }
            if (endpoint.FilePath != null)
            {
                return X509CertificateLoader.LoadPkcs12FromFile(endpoint.FilePath, endpoint.Password);
            }
            throw new InvalidOperationException($"The https endpoint {endpoint.Host}:{endpoint.Port} names no certificate store or file.");
        }
    }
}
