using System.Security.Principal;

namespace SkyrimFalloutVRConfigurationTool
{
    static class AmIAdmin
    {
        /// <summary>
        /// True when the process runs as administrator (elevated), as writing under HKLM needs.
        /// </summary>
        public static bool check()
        {
            using (var identity = WindowsIdentity.GetCurrent())
            {
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }
    }
}
