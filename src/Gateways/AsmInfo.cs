/*
 * An assembly's raw bytes, kept under a name for loading.
 */
namespace VALNOREN.LauncherLib.Gateways
{
    public struct AsmInfo
    {
        public string Name;

        public byte[] Data;
    }
}
