/*
 * Tests the application host and its gateway: loading assembly images handed in as bytes, looking
 * up registered AsmInfo entries by name, serving the identity endpoints on an endpoint taken from
 * the HttpServer:Endpoints settings, and refusing an https endpoint that has no certificate.
 * Settings come either from environment variables or from command-line style arguments given to
 * ApplicationHost.CreateHostBuilder. Environment variables are process-wide, so each test that
 * sets them clears them again in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

using Microsoft.Extensions.Hosting;

using VALNOREN.LauncherLib.AppHost;
using VALNOREN.LauncherLib.Gateways;

using Xunit;

namespace VALNOREN.LauncherLib.Tests
{
    public class AppHostTests
    {
        private const string Discovery = "/.well-known/openid-configuration";

        [Fact]
        public void InitAppHostLoadsTheAssemblyImages()
        {
            // Builds a real assembly image in memory with one empty type, so InitAppHost is given
            // loadable bytes rather than a path.
            var builder = new PersistedAssemblyBuilder(new AssemblyName("HandedInAssembly"), typeof(object).Assembly);
            builder.DefineDynamicModule("HandedInAssembly").DefineType("HandedIn").CreateType();
            using var image = new MemoryStream();
            builder.Save(image);

            ApplicationGateway.InitAppHost(new ExecuteHostCommand { HostAsmInfos = new[] { new AsmInfo { Name = "HandedInAssembly", Data = image.ToArray() } } });

            Assert.Contains(AppDomain.CurrentDomain.GetAssemblies(), assembly => assembly.GetName().Name == "HandedInAssembly");
        }

        [Fact]
        public void RegisteredAsmInfoIsFoundByNameAndUnknownNameAnswersDefault()
        {
            // The same name is registered twice; the lookup below answers the second entry's data.
            ApplicationGateway.RegistreHostAsm(new AsmInfo { Name = "Plugin", Data = new byte[] { 1 } });
            ApplicationGateway.RegistreHostAsm(new AsmInfo { Name = "Plugin", Data = new byte[] { 2 } });

            Assert.Equal(new byte[] { 2 }, ApplicationGateway.GetHostAsmInfo("Plugin").Data);
            // An unknown name answers a default AsmInfo, whose Name is null.
            Assert.Null(ApplicationGateway.GetHostAsmInfo("Unknown").Name);
        }

        [Fact]
        public async Task ExecuteHostServesOnTheEndpointFromSettingsAndFaultsOnBadSettings()
        {
            // A double underscore in an environment variable name becomes ':' in the configuration
            // key, so this sets HttpServer:Endpoints:Local:Host.
            Environment.SetEnvironmentVariable("HttpServer__Endpoints__Local__Host", "localhost");
            Environment.SetEnvironmentVariable("HttpServer__Endpoints__Local__Port", "5042");
            try
            {
                // The test goes on while the server comes up, so the request below retries.
                ApplicationGateway.ExecuteHost(default);

                using var client = new HttpClient();
                // Tries up to 51 times, 200 ms apart, about 10 seconds; once attempt reaches 50
                // the filter no longer matches and the last failure fails the test.
                for (var attempt = 0; ; attempt++)
                {
                    try
                    {
                        Assert.Contains("token_endpoint", await client.GetStringAsync("http://localhost:5042" + Discovery));
                        break;
                    }
                    catch (HttpRequestException) when (attempt < 50)
                    {
                        await Task.Delay(200);
                    }
                }

                // Switching the same endpoint to https without certificate settings makes
                // ExecuteHost fault.
                Environment.SetEnvironmentVariable("HttpServer__Endpoints__Local__Scheme", "https");
                await Assert.ThrowsAsync<InvalidOperationException>(ApplicationHost.ExecuteHost);
            }
            finally
            {
                Environment.SetEnvironmentVariable("HttpServer__Endpoints__Local__Host", null);
                Environment.SetEnvironmentVariable("HttpServer__Endpoints__Local__Port", null);
                Environment.SetEnvironmentVariable("HttpServer__Endpoints__Local__Scheme", null);
            }
        }

        [Fact]
        public async Task HttpsEndpointServesWithCertificateFileAndFailsWithoutCertificate()
        {
            // A self-signed certificate valid from one day before to one day after now, saved as a
            // PFX with the password that the Tls:Password setting repeats.
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            var file = Path.GetTempFileName();
            File.WriteAllBytes(file, certificate.Export(X509ContentType.Pfx, "pass"));

            using (var host = CreateHost("5043", "--HttpServer:Endpoints:Tls:FilePath=" + file, "--HttpServer:Endpoints:Tls:Password=pass"))
            {
                await host.StartAsync();
                // The client accepts only this exact certificate by thumbprint, since a
                // self-signed one fails the default check.
                using var client = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = (_, served, _, _) => served.Thumbprint == certificate.Thumbprint });
                Assert.Contains("token_endpoint", await client.GetStringAsync("https://localhost:5043" + Discovery));
                await host.StopAsync();
            }

            // The same https endpoint without FilePath: starting throws, and the message names the
            // certificate.
            using var withoutCertificate = CreateHost("5044");
            var error = await Assert.ThrowsAsync<InvalidOperationException>(() => withoutCertificate.StartAsync());
            Assert.Contains("certificate", error.Message);
            File.Delete(file);
        }

        /// <summary>
        /// Builds, but does not start, a host with an https endpoint named Tls on the given port;
        /// extra settings are appended after the three endpoint arguments.
        /// </summary>
        private static IHost CreateHost(string port, params string[] settings)
        {
            var args = new[] { "--HttpServer:Endpoints:Tls:Host=localhost", "--HttpServer:Endpoints:Tls:Scheme=https", "--HttpServer:Endpoints:Tls:Port=" + port };
            return ApplicationHost.CreateHostBuilder(args.Concat(settings).ToArray(), typeof(VALNOREN.WebServer.Startup)).Build();
        }
    }
}
