/*
 * Lists the license-manager services that are registered as subkeys of a registry key, and lets an
 * administrator inspect or remove them. ManageFlex_Load picks the 32- or 64-bit registry path into
 * base_registry_key_ and records in adminUser whether the user is an administrator. It then fills
 * the list with services that are running or stopped. The button handlers read both fields, so the
 * load step must run first. Removal stops the service, writes a text report built by writeFile and
 * readLicFile into the program folder, then runs installs.exe to unregister the service. Details
 * opens a separate window for the selected entry.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Configure_Fennovik_License_Server
{
    public partial class ManageFlex : Form
    {
        /// <summary>
        /// Set only in ManageFlex_Load and false until then, so Remove refuses to act before
        /// loading.
        /// </summary>
        bool adminUser;
        /// <summary>
        /// Default path for 32-bit Windows, replaced in ManageFlex_Load when the machine has a
        /// separate 32-bit program folder.
        /// </summary>
        String base_registry_key_ = @"SOFTWARE\FLEXlm License Manager";
        public ManageFlex()
        {
            InitializeComponent();
        }

        private void ManageFlex_Load(object sender, EventArgs e)
        {
            
            if (new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
            {
                
                adminUser = true;
            }

            // The ProgramFilesDir (x86) value exists only on 64-bit Windows, where 32-bit programs
            // keep their machine keys under Wow6432Node.
            object o = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion", @"ProgramFilesDir (x86)", null);
            if (o != null)
            {
                
                base_registry_key_ = @"SOFTWARE\Wow6432Node\FLEXlm License Manager";
            }

            try
            {
                
                // If the key is absent, OpenSubKey returns null, the next line throws
                // NullReferenceException, and the catch below leaves the list empty.
                RegistryKey services = Registry.LocalMachine.OpenSubKey(base_registry_key_, false);
                foreach (String service_name_ in services.GetSubKeyNames())
                {
                     
                    ServiceController sc = new ServiceController(service_name_);
                    try
                    {
                        
                        // Reading Status throws InvalidOperationException when no service of that
                        // name exists. Services in pending states, such as starting, are not
                        // listed.
                        if (sc.Status == ServiceControllerStatus.Running)
                        {
                            
                            lbFlexServices.Items.Add(service_name_);
                        }

                        else if (sc.Status == ServiceControllerStatus.Stopped)
                        {
                            
                            lbFlexServices.Items.Add(service_name_);
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        // Subkeys with no matching service are deleted only when the user is an
                        // administrator; for other users they are just left out of the list.
                        if (adminUser == true)
                        {
                            RegistryKey servNames = Registry.LocalMachine.OpenSubKey(base_registry_key_, true);
                            if (servNames != null)
                            {
                                servNames.DeleteSubKey(service_name_);
                                servNames.Close();
                            }
                        }
                    }
                }
                services.Close();

            }
            catch (NullReferenceException)
            {
                
            }
        }


        
        private void btnExit_Click(object sender, EventArgs e)
        {
            
            Close();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (adminUser)
            {
                try
                {
                    
                    
                    // GetItemText returns an empty string when nothing is selected, so the check
                    // below then skips the whole remove. With nothing selected, .NET's
                    // GetItemText(null) gives "" but Mono's throws.
                    String service_name_ = lbFlexServices.GetItemText(lbFlexServices.SelectedItem ?? "");

                    
                    // An empty name means nothing was selected, and the handler then returns
                    // without any message.
                    if (service_name_ != "")
                    {
                        
                        ServiceController sc = new ServiceController(service_name_);
                        
                        // A failure to stop is ignored, so the report and the uninstall still run.
                        try
                        {
                            
                            if (sc.Status == ServiceControllerStatus.Running)
                            {
                                
                                sc.Stop();
                            }
                        }
                        catch (Exception)
                        {
                            
                        }

                        
                        // The report reads the subkey named after the selected service; if that
                        // key is missing, writeFile throws and the error box below is shown
                        // instead of uninstalling.
                        writeFile(service_name_, base_registry_key_ + "\\" + lbFlexServices.GetItemText(lbFlexServices.SelectedItem));

                        String fileName = Application.StartupPath + "\\installs.exe";

                        // Wraps the name in quotes and escapes embedded quotes with a backslash,
                        // so a name like My Svc becomes -r -n "My Svc".
                        String args = " -r -n \"" + service_name_.Replace("\"", "\\\"") + "\"";
                        
                        Process proc = new System.Diagnostics.Process
                        {
                            StartInfo = { UseShellExecute = false,
                                          CreateNoWindow = true,
                                          FileName = fileName,
                                          Arguments = args}
                        };

                        proc.Start();
                        // Waits for the tool to finish; the list item is removed afterward
                        // whatever its exit code.
                        proc.WaitForExit();
                        proc.Dispose();
                        
                        
                        lbFlexServices.Items.RemoveAt(lbFlexServices.SelectedIndex);
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    MessageBox.Show("No service was selected to remove", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                }
                catch (Exception exception)
                {
                    // Any other failure, including a missing registry key or a failure to start
                    // installs.exe, is shown with its message.
                    MessageBox.Show("Unable to remove the selected service" + "\n" + exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            else
            {
                MessageBox.Show("You do not have permission to remove a service");
            }
        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            // With nothing selected, .NET's GetItemText(null) gives "" but Mono's throws.
            String service_name_ = lbFlexServices.GetItemText(lbFlexServices.SelectedItem ?? "");

            // Opens a modal window with the service name and its registry path; an empty name
            // shows a notice instead.
            if (service_name_ != "")
            {
                ShowDiagFlex details = new ShowDiagFlex(service_name_, base_registry_key_ + "\\" + lbFlexServices.GetItemText(lbFlexServices.SelectedItem));
                details.ShowDialog();
            }

            else
            {
                MessageBox.Show("No Service has been selected");
            }
        }

        /// <summary>
        /// Returns the path on one line, followed by each line of the file, each ending with a
        /// newline; for a file P holding lines A and B the result is P, A, B on three lines. A
        /// missing file shows a warning and returns a one-line notice, so the report still gets an
        /// entry.
        /// </summary>
        private String readLicFile(String Lic)
        {
            String temp = "";
            if (!File.Exists(Lic))
            {
                MessageBox.Show("The following file " + Lic + " does not exist", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return "The following file does not exist " + Lic;
                
            }

            else
            {
                using (StreamReader sr = File.OpenText(Lic))
                {
                    temp = temp + Lic + Environment.NewLine;
                    String s;
                    while ((s = sr.ReadLine()) != null)
                    {
                        temp = temp + s + Environment.NewLine;
                    }
                    sr.Close();
                    sr.Dispose();
                }

                return temp;
            }
        }

        /// <summary>
        /// Collects the Lmgrd, License and LMGRD_LOG_FILE values from the key reg2check, leaving
        /// any absent value empty. It writes them, with the contents of each license file, into a
        /// new text file in the program folder.
        /// </summary>
        private void writeFile(String service_name_, String reg2check)
        {
            String datastring = "";

            String lic_path_ = "";
            String lmgrd_ = "";
            String log_file_ = "";
            RegistryKey RegKey = Registry.LocalMachine.OpenSubKey(reg2check, false);
            foreach (String regName in RegKey.GetValueNames())
            {
                
                if (regName == "Lmgrd")
                {
                    
                    lmgrd_ = RegKey.GetValue(regName).ToString();
                }
                if (regName == "License")
                {
                    
                    lic_path_ = RegKey.GetValue(regName).ToString();
                }

                if (regName == "LMGRD_LOG_FILE")
                {
                    
                    log_file_ = RegKey.GetValue(regName).ToString();
                }
            }
            RegKey.Close();

            datastring = datastring + "The service is called " + service_name_ + Environment.NewLine;
            datastring = datastring + "The following lmgrd is being used " + lmgrd_ + Environment.NewLine;
            datastring = datastring + "The log file is located here " + log_file_ + Environment.NewLine;
            // The License value may list several paths separated by semicolons; empty pieces are
            // skipped, so a;;b; reads only a and b.
            String[] lic_paths = (lic_path_.Split(';'));
            for (int i = 0; i < lic_paths.Length; i++)
            {
                
                if (lic_paths[i].Length != 0)
                {
                    datastring += readLicFile(lic_paths[i]);
                }
            }

            // The file name is the service name directly followed by the local time as 14 digits
            // in yyyyMMddHHmmss order, then .txt.
            String DateVal = DateTime.Now.ToString("yyyyMMddHHmmss");
            FileStream fs = new FileStream(Application.StartupPath + "\\" + service_name_ + DateVal + ".txt", FileMode.OpenOrCreate, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs);
            sw.Write(datastring);
            sw.Close();
            fs.Close();
            

        }
    }
}
