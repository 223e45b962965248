/*
 * Reports whether the current Windows user is in the built-in Administrators role, and answers
 * false when no current identity is returned.
 */
using System.Security.Principal;

namespace Configure_Fennovik_License_Server
{
    public static class AdminUserCheck
    {
        public static bool UserRolesEnabled()
        {
            WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();
            if (windowsIdentity == null)
            {
                return false;
            }
            WindowsPrincipal windowsPrincipal = new WindowsPrincipal(windowsIdentity);
            return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
