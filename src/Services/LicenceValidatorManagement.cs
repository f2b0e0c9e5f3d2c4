/*
 * Wraps one activation manager and one authenticator, both created with the instance, and forwards
 * calls to them. ApplicationHost keeps one shared instance, so the gateways all see the activation
 * state and login result held here.
 */
using System.Threading.Tasks;
using System.Net.Http;

using Microsoft.Extensions.Options;
using Microsoft.Extensions.DependencyInjection;

using IdentityModel.Client;
using Akka.Event;

using VALNOREN.Shared.Client;
using VALNOREN.Services.License.Activator;
using VALNOREN.Services.License.Activator.Manager;
using VALNOREN.IdentityClient.Model;

namespace VALNOREN.LauncherLib.Services
{
    /// <summary>
    /// Entry point over licence activation and login. Authentication is default until a login.
    /// </summary>
    public class LicenceValidatorManagement
    {
        private ActivatorLicenceManager activatorLicenceManager = new ActivatorLicenceManager();

        public ActivateState ActivateState => activatorLicenceManager is null ? default : activatorLicenceManager.ActivateState;

        /// <summary>
        /// Null until OpenAuthentication has run, since the authenticator's result starts unset.
        /// </summary>
        public AutenticationResult Authentication => authenticator is null ? default : authenticator.AutenticationResult;

        private Autenticator authenticator = new Autenticator();

        public void ExecuteActivation()
        {
            activatorLicenceManager.ExecuteActivation();
        }

        public void Close()
        {
            activatorLicenceManager?.Close();
        }

        public async Task<AutenticationResult> OpenAuthentication()
        {
            return await authenticator.Login();
        }

        /// <summary>
        /// ActivatorLicenceGateway.ExecuteActivateclient waits on this synchronously, blocking its
        /// caller until activation ends.
        /// </summary>
        public async Task<ActivateState> ActivateClient(byte[] data)
        {
            return await activatorLicenceManager.ActivateClient(data);
        }
    }
}
