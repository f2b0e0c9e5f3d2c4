/*
 * Licence gateway argument; InitContextService uses Command as the actor system name.
 */
using System;

namespace VALNOREN.LauncherLib.Gateways
{
    public struct LicenceCommand
    {
        public string Command;

        public IntPtr Message;
    }
}
