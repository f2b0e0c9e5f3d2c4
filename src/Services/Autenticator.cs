/*
 * Holds the login result for the licence manager; Login replaces it with a new result marked not
 * authenticated.
 */
using System.Net.Http;
using System.Threading.Tasks;

using IdentityModel.Client;

using VALNOREN.Shared.Client;
using VALNOREN.IdentityClient.Model;

namespace VALNOREN.LauncherLib.Services
{
    public class Autenticator
    {
        private UserClient userClient;

        public AutenticationResult AutenticationResult { get; private set; }

        /// <summary>
        /// True only once a user client is held.
        /// </summary>
        public bool IsAuth { get => userClient is not null; }

        public async Task<AutenticationResult> Login()
        {
            AutenticationResult = new AutenticationResult { IsAuth = false };

            return AutenticationResult;
        }
    }
}
