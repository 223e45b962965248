/*
 * Grants an extra Allow permission to one account on a directory, on the files directly inside a
 * directory, or on a single file. Each method reads the current access control list, adds a rule
 * and writes the list back, so existing rules are kept. Errors are shown in a message box instead
 * of being thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;
namespace Configure_Fennovik_License_Server.Utilities
{
    class FileSystem
    {
        public static void AddAccessRulesToDirectory(string directory_path, SecurityIdentifier account, FileSystemRights access_rights)
        {
            try
            {
                DirectoryInfo dInfo = new DirectoryInfo(directory_path);
                DirectorySecurity dSecurity = dInfo.GetAccessControl();
                // The rule has no inheritance flags, so it applies to the directory itself and not
                // to the files or subfolders inside it.
                dSecurity.AddAccessRule(new FileSystemAccessRule(account, access_rights, AccessControlType.Allow));
                Directory.SetAccessControl(directory_path, dSecurity);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        public static void AddAccessRulesToAllFilesInDirectory(string directory_path, SecurityIdentifier account, FileSystemRights access_rights)
        {
            try
            {
                // Only top-level files are listed, not those in subfolders. An error on one file
                // stops the loop, so files after it are left unchanged.
                string[] files = Directory.GetFiles(directory_path);
                foreach (string file in files)
                {
                    FileSecurity fSecurity = File.GetAccessControl(file);
                    fSecurity.AddAccessRule(new FileSystemAccessRule(account, access_rights, AccessControlType.Allow));
                    File.SetAccessControl(file, fSecurity);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        public static void AddAccessRulesToFile(string file_name, SecurityIdentifier account, FileSystemRights access_rights)
        {
            try
            {
                FileSecurity fSecurity = File.GetAccessControl(file_name);
                fSecurity.AddAccessRule(new FileSystemAccessRule(account, access_rights, AccessControlType.Allow));
                File.SetAccessControl(file_name, fSecurity);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + " Either " + file_name + " does not exist or is not accessible for this user/process/service");
            }
        }
    }
}
