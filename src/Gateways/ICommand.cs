/*
 * Exposes a typed command payload for any command type.
 */
namespace VALNOREN.LauncherLib.Gateways
{
    public interface ICommand<T>
    {
        public  T Command { get; }
    }
}
