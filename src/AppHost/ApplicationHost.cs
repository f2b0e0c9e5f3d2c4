using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Security.Cryptography;

using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

using Akka.Actor;

using VALNOREN.LauncherLib.Gateways;
using VALNOREN.LauncherLib.Services;

using static VALNOREN.cParameter.Environment.cEnvironmentHelper;

using VALNOREN.WebServer.Controllers;

namespace VALNOREN.LauncherLib.AppHost
{
    public class ApplicationHost
    {
        /// <summary>
        /// A folder under the roaming application data directory, for example
        /// %APPDATA%\Launcher\VALNOREN.WebServer on Windows.
        /// </summary>
        public static string SourcePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Launcher", "VALNOREN.WebServer");

        /// <summary>
        /// The licence service's actor system, created by LicenseServiceGateway.InitContextService.
        /// </summary>
        public static ActorSystem LicenceActorSystem { get; set; }

        /// <summary>
        /// The one licence validator management that both licence gateways use.
        /// </summary>
        public static LicenceValidatorManagement LicenceValidatorManagement { get; } = new LicenceValidatorManagement();

        /// <summary>
        /// The returned task faults with errors thrown while building or running the host. Task.Run
        /// keeps RunAsync off the calling thread.
        /// </summary>
        public static async Task ExecuteHost()
        {
            string[] args = default;
            await Task.Run(async () =>
            {
                await CreateHostBuilder(args, typeof(VALNOREN.WebServer.Startup)).Build().RunAsync();

            });
        }

        /// <summary>
        /// The default builder reads appsettings, environment variables and the given args. A null
        /// args array is accepted.
        /// </summary>
        public static IHostBuilder CreateHostBuilder(string[] args, Type startup)
        {
            return Host.CreateDefaultBuilder(args)
                .ConfigureWebHostDefaults(webBuilder =>
                {
                    webBuilder.UseStartup(startup);
                    webBuilder.ConfigureKestrel(options => options.ConfigureEndpoints());
                });
        }

        /// <summary>
        /// False where the identity server could not be started, for example with port 4242 in use.
        /// </summary>
        public static bool StartWebApp()
        {
            try
            {
                var hostPath = Path.Combine(GetApplicationDataFolder(), "VALNOREN.WebServer.Host.exe");

                // Port 4242 is the same port AuthServices uses for the identity server.
                WebServer.Program.ExecuteHost(4242);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void LoadAssembly(byte[] asm)
        {
            Assembly.Load(asm);
        }
    }
}
