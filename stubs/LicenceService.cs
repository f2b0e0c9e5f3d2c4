// Stand-in for the licence service VALNOREN.Services.License: no licence server can be had here,
// so every activation is refused.
using System.Threading.Tasks;

namespace VALNOREN.Services.License.Activator
{
    public enum ActivateState
    {
        None,
        Activated,
        Refused
    }
}

namespace VALNOREN.Services.License.Activator.Manager
{
    /// <summary>
    /// Licence manager that always refuses: each activation leaves the state Refused.
    /// </summary>
    public class ActivatorLicenceManager
    {
        public ActivateState ActivateState { get; private set; }

        public void ExecuteActivation()
        {
            ActivateState = ActivateState.Refused;
        }

        public Task<ActivateState> ActivateClient(byte[] data)
        {
            ExecuteActivation();
            return Task.FromResult(ActivateState);
        }

        public void Close()
        {
            ActivateState = ActivateState.None;
        }
    }
}
