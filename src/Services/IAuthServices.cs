/*
 * Contract for logging a user in and getting the user client back.
 */
using System.Threading.Tasks;
using VALNOREN.Shared.Client;

namespace VALNOREN.LauncherLib.Services
{
    public interface IAuthServices
    {
        Task<UserClient> Login(LoginDto login);
    }
}
