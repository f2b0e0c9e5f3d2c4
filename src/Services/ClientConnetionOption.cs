/*
 * Two settings: a client id and a scope.
 */
using VALNOREN.Services.License.Activator;

namespace VALNOREN.LauncherLib.Services
{
    public class ClientConnetionOption
    {
        public string ClientId { get; set; }

        public string Scope { get; set; }
    }
}
