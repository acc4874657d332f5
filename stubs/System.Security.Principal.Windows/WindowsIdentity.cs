// Stand-in for System.Security.Principal.WindowsIdentity, which throws off Windows: the account the
// process runs as, taken from the environment (compiled into the import service as a linked file).
using System;

namespace System.Security.Principal
{
    internal sealed class WindowsIdentity
    {
        public string Name { get; private set; }

        public bool IsSystem { get; private set; }

        public static WindowsIdentity GetCurrent()
        {
            return new WindowsIdentity
            {
                Name = Environment.UserDomainName + "\\" + Environment.UserName,
                IsSystem = Environment.UserName == "root" || Environment.UserName == "SYSTEM",
            };
        }
    }
}
