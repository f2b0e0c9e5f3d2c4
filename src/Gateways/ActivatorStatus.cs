/*
 * Activation outcome: an activated flag plus the raw state code.
 */
namespace VALNOREN.LauncherLib.Gateways
{
    public struct ActivatorStatus
    {
        public bool IsActivated;

        public int Status;
    }
}
