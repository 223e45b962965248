using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
using Configure_Fennovik_License_Server.Resources;
using Configure_Fennovik_License_Server.Utilities;
using System.Net.NetworkInformation;
using Microsoft.VisualBasic.Devices;
using System.Threading;
using System.Linq;
using System.Net;
using System.DirectoryServices.ActiveDirectory;


namespace Configure_Fennovik_License_Server
{
    /// <summary>
    /// Holds all of its state in the instance fields below; the constructor needs a
    /// ConfigFileAccess and a Logger, and the rest of the setup waits for the Load event.
    /// </summary>
    public class ConfigureServer : Form
    {

        /// <summary>
        /// Set when cbConfigureAsService is clicked, or in Load when an administrator's stored
        /// use_service is true. btnApply_Click then installs or removes the service and clears it.
        /// While it is set, btnStopService_Click only applies the change and stops nothing.
        /// </summary>
        private bool startup_changed_ = false;
        /// <summary>
        /// Set whenever the server list or the radio choice changes, including when getEnvironment
        /// merges machine-level entries into the user list or addPortNum adds a local entry;
        /// btnApply_Click then calls setEnvironment and clears it.
        /// </summary>
        private bool env_changed_ = false;

        /// <summary>
        /// Set when license entries are added or removed, when findeclrc adds a file, and on every
        /// checkbox click. btnApply_Click then stores the list with setLicenseFile, and
        /// btnStartService_Click asks to apply before starting while it is set.
        /// </summary>
        private bool license_files_changed_ = false;
        /// <summary>
        /// Set by tbPortNum_TextChanged, which Load attaches only as its very last step, so port
        /// text written while loading does not count as a user change.
        /// </summary>
        private bool port_changed_ = false;
        /// <summary>
        /// Full key path including the hive, in the form Registry.GetValue and SetValue take it.
        /// Each service's values live one level down, at base_registry_key_ + "\" + service name.
        /// IsServiceAlreadyConfigured and chkExstingSrv strip the hive part to open the same key
        /// through Registry.LocalMachine.
        /// </summary>
        private string base_registry_key_ = @"HKEY_LOCAL_MACHINE\SOFTWARE\FLEXlm License Manager";
        /// <summary>
        /// Serves as the Windows service name for ServiceController and installs.exe -n, and as the
        /// subkey under base_registry_key_ that holds the Lmgrd, LMGRD_LOG_FILE and License values.
        /// </summary>
        private const string service_name_ = "Fennovik License Server";
        /// <summary>
        /// Vendor daemon process names, without the .exe that Process.GetProcessesByName leaves
        /// out. srhProcess searches them in the order current, old, new, beta. chklmgrd treats the
        /// server as up only when lmstat reports new_vndr_exe_name_, and combineAllLicenseFiles
        /// renames current to new on VENDOR lines.
        /// </summary>
        private const string current_vndr_exe_name_ = "slbfd";
        private const string new_vndr_exe_name_ = "slbsls";
        private const string old_vndr_exe_name_ = "lmgrd.velroren";
        private const string beta_vndr_exe_name_ = "slbfd_bd";
        /// <summary>
        /// Debug log path taken from the config store's dbg_file_name and refreshed in Load and
        /// configfilechgs. It reaches lmgrd through -l, prefixed with '+' when append_flex_log is
        /// "True", and ServiceChk compares the same form with the registry's LMGRD_LOG_FILE value.
        /// </summary>
        private string log_file_name_ = "";
        /// <summary>
        /// True once findeclrc has swapped at least one $eclrc.bat license entry for a local server
        /// address; btnStartService_Click rewrites the file through Repl and clears the flag only
        /// when that succeeds.
        /// </summary>
        private bool eclrc_chg_ = false;
        /// <summary>
        /// Fixed in Load from AdminUserCheck.UserRolesEnabled. It gates the service path for
        /// starting and stopping, and the re-enabling of the service checkbox after a stop.
        /// </summary>
        private bool adminUser = false;
        /// <summary>
        /// Replacement LM_LICENSE_FILE text built by findeclrc, with each kept entry followed by
        /// ';'. It is only ever appended to, so it holds the output of every findeclrc call made
        /// since construction.
        /// </summary>
        private string neweclstring = "";
        /// <summary>
        /// Path of the $eclrc.bat file derived from the last PATH entry containing "ecl\home"; Repl
        /// rewrites this file.
        /// </summary>
        private string eclpath = "";
        /// <summary>
        /// Text after the first '=' on the last "SET LM_LICENSE_FILE" line that findeclrc read;
        /// Repl replaces every occurrence of it in the file with neweclstring.
        /// </summary>
        private String LM_LICENSE_FILE = "";
        /// <summary>
        /// Parsed counterparts of the lbLicenseFiles entries. readLicFile adds to it, skipping a
        /// file whose ToString matches an existing one ignoring case, and btnApply_Click writes the
        /// vendor port into each. It is created in Load, so nothing may use it before the form has
        /// loaded.
        /// </summary>
        private List<LicenseFile> listoflicensefiles;
        /// <summary>
        /// Settings store shared with the advanced options dialog; values come back as strings and
        /// are compared with literals such as "True", "file" and "folder".
        /// </summary>
        private ConfigFileAccess configFileAccess_;
        /// <summary>
        /// Autocomplete source for tbLicensePath, filled from licenseServerListManager in Load and
        /// extended by btnAddPath_Click.
        /// </summary>
        private AutoCompleteStringCollection licenseServers;
        private Port userport;
        /// <summary>
        /// Remembered server entries, loaded in Load and saved by OK, Cancel and Exit alike, so
        /// entries added in this session persist even after Cancel.
        /// </summary>
        private LicenseServerList licenseServerListManager;
        /// <summary>
        /// Shared log. Every appended entry also reaches txtMessageWindow through
        /// UpdateMessageWindow, and WriteLogfile flushes it when the tool exits.
        /// </summary>
        private Logger logger_;

        #region Form Initialisation

        /// <summary>
        /// Stores the collaborators and builds the controls; everything that reads the registry,
        /// the environment or license files waits for ConfigureServer_Load. The log subscription
        /// follows InitializeComponent so that txtMessageWindow exists when the handler first runs.
        /// </summary>
        internal ConfigureServer(ConfigFileAccess configFileAccess, Logger logger)
        {
            configFileAccess_ = configFileAccess;
            logger_ = logger;

            InitializeComponent();

            logger_.RaiseLogEntryAppendedEvent += UpdateMessageWindow;

            DisplayTimebombInformation();
        }

        /// <summary>
        /// Lets the LocalService account read and run lmgrd and the files beside it, by granting
        /// ReadAndExecute on the folder of the registered Lmgrd path and on every file in that
        /// folder. It first switches base_registry_key_ to the Wow6432Node key when the
        /// ProgramFilesDir (x86) value exists, as Load does. With no Lmgrd value nothing is
        /// granted. btnStartService_Click calls it, together with the two methods below, before
        /// StartService.
        /// </summary>
        private void AddAccessRulesForInstallDir()
        {
            object regValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion", "ProgramFilesDir (x86)", null);
            if (regValue != null)
            {
                base_registry_key_ = @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\FLEXlm License Manager";
            }

            object lmgrd_full_path_name_object = Registry.GetValue(base_registry_key_ + @"\" + service_name_, "Lmgrd", null);
            if (lmgrd_full_path_name_object != null)
            {
                
                String lmgrd_full_path_name = lmgrd_full_path_name_object.ToString();
                // Cuts at the last '\' to get the folder, so "C:\App\lmgrd.exe" gives "C:\App". A
                // value with no '\' makes Remove throw, and the exception ends up in
                // btnStartService_Click's catch.
                String parent_directory = lmgrd_full_path_name.Remove(lmgrd_full_path_name.LastIndexOf(@"\"));
                // To access the directory.
                SecurityIdentifier serviceToUserAuthenticationIdentity = new SecurityIdentifier(WellKnownSidType.LocalServiceSid, null);

                FileSystem.AddAccessRulesToDirectory(parent_directory, serviceToUserAuthenticationIdentity, FileSystemRights.ReadAndExecute);

                // To access all the dlls in this directory
                FileSystem.AddAccessRulesToAllFilesInDirectory(parent_directory, serviceToUserAuthenticationIdentity, FileSystemRights.ReadAndExecute);
            }
        }

        /// <summary>
        /// Gives the LocalService account and the built-in Users group read, write, append and
        /// attribute rights, with no delete right, on the folder of the service's LMGRD_LOG_FILE
        /// value and on every file in it. Nothing happens when the value is missing. It reads
        /// base_registry_key_ as it stands, which AddAccessRulesForInstallDir has just set when
        /// both are called from btnStartService_Click.
        /// </summary>
        private void AddAccessRulesForLogFile()
        {
            object logfile_path_name_object = Registry.GetValue(base_registry_key_ + @"\" + service_name_, "LMGRD_LOG_FILE", null);
            if (logfile_path_name_object != null)
            {
                // Drops the leading '+' that marks append mode and accepts either separator:
                // "+C:\Logs\s.log" gives "C:\Logs\s.log" and then the folder "C:\Logs".
                String logfile_path_name = logfile_path_name_object.ToString().TrimStart('+');
                String parent_directory = logfile_path_name.Remove(logfile_path_name.LastIndexOfAny(new[] { '\\', '/' }));

                SecurityIdentifier serviceToUserAuthenticationIdentity = new SecurityIdentifier(WellKnownSidType.LocalServiceSid, null);
                SecurityIdentifier localUserAuthenticationIdentity = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

                FileSystem.AddAccessRulesToDirectory(parent_directory, serviceToUserAuthenticationIdentity, FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData | FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes | FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.ReadPermissions);
                FileSystem.AddAccessRulesToDirectory(parent_directory, localUserAuthenticationIdentity, FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData | FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes | FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.ReadPermissions);

                // To access all the log files in this directory
                FileSystem.AddAccessRulesToAllFilesInDirectory(parent_directory, serviceToUserAuthenticationIdentity, FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData | FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes | FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.ReadPermissions);
                FileSystem.AddAccessRulesToAllFilesInDirectory(parent_directory, localUserAuthenticationIdentity, FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData | FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes | FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.ReadPermissions);
            }
        }

        /// <summary>
        /// Gives the LocalService account Read on each entry of the service's License value, split
        /// at ';'. A folder entry, as folder mode stores it, gets rules on itself, on every file in
        /// it and on its parent. A file entry gets a rule on itself and on its folder. Example:
        /// "C:\Lic\a.lic;C:\Lic\b.lic" grants a.lic, C:\Lic, b.lic and C:\Lic again. A path that no
        /// longer exists makes File.GetAttributes throw, which stops the loop and reaches the
        /// caller.
        /// </summary>
        private void AddAccessRulesForLicenseFiles()
        {
            object license_files_object = Registry.GetValue(base_registry_key_ + @"\" + service_name_, "License", null);
            if (license_files_object != null)
            {
                String[] license_files = license_files_object.ToString().Split(';');

                foreach (String license_file in license_files)
                {
                    FileAttributes license_file_attributes = File.GetAttributes(license_file);

                    // To access the directory.
                    SecurityIdentifier serviceToUserAuthenticationIdentity = new SecurityIdentifier(WellKnownSidType.LocalServiceSid, null);

                    // The directory flag of each entry decides its handling here, not the config
                    // store's file_location_type.
                    if (license_file_attributes.HasFlag(FileAttributes.Directory))
                    {
                        FileSystem.AddAccessRulesToDirectory(license_file, serviceToUserAuthenticationIdentity, FileSystemRights.Read);

                        // To access all the files in this directory
                        FileSystem.AddAccessRulesToAllFilesInDirectory(license_file, serviceToUserAuthenticationIdentity, FileSystemRights.Read);

                        // Also need to add access to parent directory of license file directory for license file directory to be visible
                        FileSystem.AddAccessRulesToDirectory(license_file.Remove(license_file.LastIndexOfAny(new[] { '\\', '/' })), serviceToUserAuthenticationIdentity, FileSystemRights.Read);
                    }
                    else
                    {
                        FileSystem.AddAccessRulesToFile(license_file, serviceToUserAuthenticationIdentity, FileSystemRights.Read);

                        // Also need to add access to directory of license file for file to be visible
                        FileSystem.AddAccessRulesToDirectory(license_file.Remove(license_file.LastIndexOfAny(new[] { '\\', '/' })), serviceToUserAuthenticationIdentity, FileSystemRights.Read);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the title bar to the product name, and appends the expiry date from
        /// BuildInformation when the build is time-bombed.
        /// </summary>
        private void DisplayTimebombInformation()
        {
            if (BuildInformation.IsTimeBombedServer())
            {
                this.Text = string.Format("{0} Expiry Date {1}", System.Windows.Forms.Application.ProductName, BuildInformation.TimeBombDate);
            }
            else
            {
                this.Text = System.Windows.Forms.Application.ProductName;
            }
        }
        #endregion

        #region Service Management
        // if true, Server should be started as a Service,
        //          i.e. launched at system startup and always running
        // if false, Server should be run as a regular process 
        //          i.e. not launched at system startup, and closed when booting down/shutting down
        public bool IsStartAutomaticallyWithWindowsChecked()
        {
            // Reads the checkbox itself, not the stored use_service value. The same checkbox also
            // decides in getLicenseFile and setLicenseFile whether the license list lives in the
            // registry or in the config store.
            if (cbConfigureAsService.Checked)
            {
                return true;
            }
            return false;
        }

        //  check if this Service existed
        private bool IsServiceAlreadyConfigured()
        {
            try
            {
                // Looks for a subkey named service_name_, ignoring case as registry names do, under
                // the base key. A missing base key returns false; any other failure is shown and
                // also returns false.
                // Ex: HKEY_LOCAL_MACHINE\SOFTWARE\FLEXlm License Manager
                var registryPathFragment = base_registry_key_.Split('\\');
                // Split at '\', not at Path.DirectorySeparatorChar, which is '/' under Mono. The
                // hive name is blanked and the rest rejoined relative to Registry.LocalMachine:
                // "HKEY_LOCAL_MACHINE\SOFTWARE\X" gives ["", "SOFTWARE", "X"], then "\SOFTWARE\X",
                // then "SOFTWARE\X".
                registryPathFragment[0] = "";
                string basePath = String.Join("\\", registryPathFragment).TrimStart('\\');
                // Opened read-only, so the check also works for a user without write access to
                // HKEY_LOCAL_MACHINE.
                RegistryKey softwareRootLicenseServer = Registry.LocalMachine.OpenSubKey(basePath, false);

                if (softwareRootLicenseServer == null)
                {
                    return false;
                }
                else
                {
                    string[] subKeyNames = softwareRootLicenseServer.GetSubKeyNames();
                    foreach (string subKey in subKeyNames)
                    {
                        if (string.Equals(subKey, service_name_, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any other error, such as a security exception, is shown to the user, and the
                // method still reports that no service is configured.
                MessageBox.Show(exc.Message, @"Fennovik Licensing");
            }
            return false;
        }

        // Configure SLS (FennovikLicenseServer as a service)
        // Must  only be called if IsStartAutomaticallyWithWindowsChecked is true
        private void ConfigureService()
        {
            // Registers the service through installs.exe, then stores the license list under the
            // new key. The arguments look like: -e "C:\App\lmgrd.exe" -l "+C:\Logs\s.log" -n
            // "<service name>" -k "-local -x lmdown". The -k text matches the options StartProcess
            // passes to lmgrd.
            // Unquoted: Process.Start quotes the file name itself, and Mono does not take quotes in it.
            string installsCmd = System.Windows.Forms.Application.StartupPath + @"\installs.exe";
            string installsCmdArgs = "";
            installsCmdArgs += " -e \"" + System.Windows.Forms.Application.StartupPath + @"\lmgrd.exe" + "\""; //double quotes required by installs.exe

            // Only the exact text "True" selects append mode. Any other stored value, "true"
            // included, passes the log path without the '+' prefix.
            if (configFileAccess_.getAttribute(ConfigNames.append_flex_log) == "True")
            {
                installsCmdArgs += " -l \"+" + log_file_name_ + "\"";  //double quotes required by installs.exe
            }
            else
            {
                installsCmdArgs += " -l \"" + log_file_name_ + "\"";  //double quotes required by installs.exe
            }

            installsCmdArgs += " -n \"" + service_name_ + "\"";
            installsCmdArgs += " -k \"-local -x lmdown\"";
            // Writes DelayedAutoStart = 1 under the service's key in the Services tree before
            // installs.exe runs; Registry.SetValue creates that key if it does not exist yet.
            delayService(service_name_);

            Process p = new Process
            {
                StartInfo =
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    FileName = installsCmd,
                    Arguments = installsCmdArgs
                }
            };
            // Blocks the UI thread until installs.exe has exited. A missing installs.exe makes
            // Start throw to the caller.
            p.Start();
            p.WaitForExit();

            // Runs after installs.exe so the License value is written once the service's registry
            // entry has been set up. Callers reach this point only with the checkbox checked, so
            // setLicenseFile writes to the registry.
            setLicenseFile();
        }


        // set a delay to start service
        private void delayService(string service_name)
        {
            // An int argument makes Registry.SetValue store a REG_DWORD. The Services key path is
            // fixed and does not follow base_registry_key_.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\" + service_name, "DelayedAutoStart", 1);
        }


        /// <summary>
        /// Removes the service by running installs.exe -r -n with the service name and waiting for
        /// it to finish. Unlike ConfigureService, a failure to launch installs.exe is shown in a
        /// message box rather than thrown. ServiceChk, ConfigureServer_Load and btnApply_Click call
        /// it; the last two first stop the service quietly when it is running.
        /// </summary>
        private void UnconfigureService()
        {
            String installsCmd = System.Windows.Forms.Application.StartupPath + @"\installs.exe";
            String installsCmdArgs = " -r -n \"" + service_name_ + "\"";

            try
            {
                Process p = new Process
                {
                    StartInfo =
                    {
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        FileName = installsCmd,
                        Arguments = installsCmdArgs
                    }
                };
                p.Start();
                p.WaitForExit();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Fennovik Licensing");
            }
        }
        #endregion

        #region xxx - not documentated
        /// <summary>
        /// Starts the installed service and the check that it came up. ServiceChk runs first so
        /// that a moved executable or a changed log path is reinstalled before starting; its
        /// exceptions are outside the try and reach btnStartService_Click. The worker is launched
        /// before the blocking start so its 5-second wait overlaps the wait here. Its progress
        /// reports queue until this method returns to the message loop.
        /// </summary>
        private void StartService()
        {
            ServiceChk();

            var service = new ServiceController(service_name_);
            btnStartService.Enabled = false;
            bgwStartServer.RunWorkerAsync("service");
            // Lets the disabled Start button repaint before WaitForStatus blocks the UI thread for
            // up to 20 seconds.
            System.Windows.Forms.Application.DoEvents();

            logger_.AppendLogEntry(LogMessageType.INFO, "Starting service.");

            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                Int32 timeoutSeconds = 20;
                // A service that is already running or starting is left alone; the worker's lmstat
                // polling still decides the outcome.
                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(timeoutSeconds));
                }
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            catch (System.ServiceProcess.TimeoutException exc)
            {
                // A timeout is only logged. The worker's result, not this catch, decides whether
                // the form moves to its running state.
                logger_.AppendLogEntry(LogMessageType.ERROR, "Error in starting service. Operation has timed out. Check server logs for more details.");
                logger_.AppendLogEntry(LogMessageType.ERROR, "Exception Type:    " + exc.GetType());
                logger_.AppendLogEntry(LogMessageType.ERROR, "Exception Message: " + exc.Message);
            }
            catch (Exception exc)//handling any other exceptions if raised
            {
                logger_.AppendLogEntry(LogMessageType.ERROR, "Error in starting service. Check server logs for more information.");
                logger_.AppendLogEntry(LogMessageType.ERROR, "Exception Type:    " + exc.GetType());
                logger_.AppendLogEntry(LogMessageType.ERROR, "Exception Message: " + exc.Message);
            }
        }

        //Determines if the service executable path or the debug log file path has changed since the service was installed
        //and re-installs the service if it has
        private void ServiceChk()
        {

            // Compares the registered Lmgrd path with lmgrd.exe in the tool's own folder, exactly
            // and case-sensitively; any difference reinstalls the service. When the service key or
            // value is missing, pathToExe is null and ToString throws, and the exception travels
            // up to btnStartService_Click, which logs it.
            object pathToExe = Registry.GetValue(base_registry_key_ + @"\" + service_name_, "Lmgrd", null);
            if (System.Windows.Forms.Application.StartupPath + @"\lmgrd.exe" != pathToExe.ToString())
            {
                logger_.AppendLogEntry(LogMessageType.ERROR, "WARNING: Service executable path has changed since original install. Re-installing service from new path.");
                UnconfigureService();
                ConfigureService();
            }

            // The log value is compared in the form lmgrd receives it. With append_flex_log
            // "True", the log "C:\Logs\s.log" must match "+C:\Logs\s.log"; otherwise it must match
            // the bare path. A mismatch in either mode reinstalls, so a second reinstall can
            // follow the first.
            pathToExe = Registry.GetValue(base_registry_key_ + @"\" + service_name_, "LMGRD_LOG_FILE", null);
            if (configFileAccess_.getAttribute(ConfigNames.append_flex_log) == "True")
            {
                if ("+" + log_file_name_ != pathToExe.ToString())
                {
                    logger_.AppendLogEntry(LogMessageType.ERROR, "WARNING: License server debug log file path or append mode has changed since original install. Server log cannot be appended to the original file. Re-installing service to pick the latest log file path.");
                    UnconfigureService();
                    ConfigureService();
                }
            }
            else  // File log write mode
            {
                if (log_file_name_ != pathToExe.ToString())
                {
                    logger_.AppendLogEntry(LogMessageType.ERROR, "License server debug log file path has changed since original install. Re-installing service to pick up the latest log file path.");
                    UnconfigureService();
                    ConfigureService();
                }
            }
        }

        /// <summary>
        /// Stops the service and, when it is stopping or stopped, waits for Stopped and then puts
        /// the form in its not-running state with a log entry. A service that cannot be found makes
        /// Stop throw InvalidOperationException, which is reported and only resets Start and Stop.
        /// WaitForStatus has no timeout here, so it blocks the UI thread until the service reports
        /// Stopped. On every path past the first catch, Start ends enabled and Stop disabled.
        /// </summary>
        private void StopService()
        {
            var service = new ServiceController(service_name_);

            try
            {
                service.Stop();
            }
            catch (InvalidOperationException)
            {
                MessageBox.Show("Unable to stop the license server, because no service detected.\n", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnStartService.Enabled = true;
                btnStopService.Enabled = false;
                return;
            }

            try
            {
                if (service.Status.Equals(ServiceControllerStatus.Stopped) ||
                    service.Status.Equals(ServiceControllerStatus.StopPending))
                {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                    service.WaitForStatus(ServiceControllerStatus.Stopped);
                    System.Windows.Forms.Cursor.Current = Cursors.Default;

                    // Only an administrator gets the service checkbox back.
                    if (adminUser)
                    {
                        cbConfigureAsService.Enabled = true;
                    }
                    btnStartService.Enabled = true;
                    btnStopService.Enabled = false;
                    btnRereadLicenseFile.Enabled = false;
                    btnAddLicenseFile.Enabled = true;
                    btnRemoveLicenseFile.Enabled = true;
                    logger_.AppendLogEntry(LogMessageType.INFO, "Service stopped.");


                }
            }
            catch (System.ServiceProcess.TimeoutException)
            {
                MessageBox.Show("Unable to stop the license server", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            btnStartService.Enabled = true;
            btnStopService.Enabled = false;
        }

        /// <summary>
        /// Runs the same sequence as StopService without message boxes, for stops that are a side
        /// step. Load uses it when removing a service that has no licenses, btnApply_Click when the
        /// service option is unchecked, and the worker's completion handler after a start it judged
        /// failed.
        /// </summary>
        private void StopServiceQuietly()
        {
            ServiceController service = new ServiceController(service_name_);

            try
            {
                service.Stop();
            }
            catch (System.InvalidOperationException)
            {
                btnStartService.Enabled = true;
                btnStopService.Enabled = false;
                return;
            }

            try
            {
                if (service.Status.Equals(ServiceControllerStatus.Stopped) ||
                service.Status.Equals(ServiceControllerStatus.StopPending))
                {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                    service.WaitForStatus(ServiceControllerStatus.Stopped);
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                    if (adminUser)
                    {
                        cbConfigureAsService.Enabled = true;
                    }
                    btnStartService.Enabled = true;
                    btnStopService.Enabled = false;
                    btnRereadLicenseFile.Enabled = false;
                    btnAddLicenseFile.Enabled = true;
                    btnRemoveLicenseFile.Enabled = true;
                    logger_.AppendLogEntry(LogMessageType.INFO, "Service Stopped");
                }
            }
            catch (System.ServiceProcess.TimeoutException)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            btnStartService.Enabled = true;
            btnStopService.Enabled = false;
        }

        /// <summary>
        /// Starts lmgrd as a plain process on the listed license files. The entries are joined with
        /// ';' and no trailing separator, so ["C:\a.lic", "C:\b.lic"] gives "C:\a.lic;C:\b.lic" and
        /// an empty list gives "". setLicenseFile, btnStartService_Click and
        /// btnRestartService_Click build the same string. WaitForExit blocks until that lmgrd
        /// process ends, and only then does the worker start checking whether the daemon is up.
        /// </summary>
        private void StartProcess()
        {
            Cursor.Current = Cursors.WaitCursor;
            
            String license_files = "";
            for (int i = 0; i < lbLicenseFiles.Items.Count - 1; i++)
            {
                license_files += lbLicenseFiles.Items[i] + ";";
            }
            if (lbLicenseFiles.Items.Count != 0)
            {
                license_files += lbLicenseFiles.Items[lbLicenseFiles.Items.Count - 1];
            }
            String lmgrdCmd = System.Windows.Forms.Application.StartupPath + @"\lmgrd";
            String lmgrdCmdArgs = "";

            // Example arguments: -c "C:\a.lic" -local -x lmdown -l "+C:\Logs\s.log". Append mode
            // is chosen by the exact text "True", as in ConfigureService.
            if (configFileAccess_.getAttribute(ConfigNames.append_flex_log) == "True")
            {

                lmgrdCmdArgs = " -c \"" + license_files + "\" -local -x lmdown -l \"+" + log_file_name_ + "\"";
            }
            else
            {
                lmgrdCmdArgs = " -c \"" + license_files + "\" -local -x lmdown -l \"" + log_file_name_ + "\"";
            }
            Process p = new Process
            {
                StartInfo =
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    FileName = lmgrdCmd,
                    Arguments = lmgrdCmdArgs
                }
            };
            p.Start();
            p.WaitForExit();

            // Logged, and the Start button disabled, only after lmgrd has returned. The worker,
            // tagged "process", then decides between the running state and StopProcess.
            logger_.AppendLogEntry(LogMessageType.INFO, "Process Starting");
            btnStartService.Enabled = false;
            bgwStartServer.RunWorkerAsync("process");
        }

        /// <summary>
        /// Stops the running daemon's lmgrd process and reports whether the daemon is gone.
        /// srhProcess picks the daemon name, and the process with the id that
        /// ProcessParent.getParent returns for it is killed; an id of 0 is turned into a plain
        /// Exception so it lands in the "kill manually" branch. A Win32Exception from Kill is
        /// treated as missing permission and disables every license button. btnStopService_Click
        /// ignores the result, while chkExstingSrv uses it to decide whether a new server may be
        /// created.
        /// </summary>
        private bool StopProcess()
        {
            Cursor.Current = Cursors.WaitCursor;

            String daemon = srhProcess();
            try
            {
                uint parentpid = ProcessParent.getParent(daemon);
                if (parentpid == 0)
                {
                    throw (new Exception());
                }

                var process = Process.GetProcessById((int)parentpid);
                process.Kill();
                if (adminUser)
                {
                    cbConfigureAsService.Enabled = true;
                }
                btnAddLicenseFile.Enabled = true;
                btnRemoveLicenseFile.Enabled = true;
                logger_.AppendLogEntry(LogMessageType.INFO, "Process Stopped");
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBox.Show("You do not have permission to kill " + daemon + " process", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                logger_.AppendLogEntry(LogMessageType.INFO, "Existing license process " + daemon + " is running.");
                btnAddLicenseFile.Enabled = false;
                btnStartService.Enabled = false;
                btnStopService.Enabled = false;
                btnRereadLicenseFile.Enabled = false;
                btnRemoveLicenseFile.Enabled = false;
                Cursor.Current = Cursors.Default;
                return false;
            }
            catch (Exception)
            {
                MessageBox.Show("Go into Task Manager and kill lmgrd manually", this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                btnAddLicenseFile.Enabled = true;
                btnRemoveLicenseFile.Enabled = true;
                Cursor.Current = Cursors.Default;
                return false;
            }

            //wait for the service to stop
            System.Threading.Thread.Sleep(3000);

            // A fixed 3-second pause comes before this recheck. A process still listed under the
            // daemon's name counts as a failed stop, and the form stays in its running state.
            Process[] licenseServicesInFlexEra = Process.GetProcessesByName(daemon);
            if (licenseServicesInFlexEra.Length != 0)
            {
                MessageBox.Show("Unable to stop the license server", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnStartService.Enabled = false;
                btnStopService.Enabled = true;
                btnRereadLicenseFile.Enabled = true;
                Cursor.Current = Cursors.Default;
                return false;
            }
            else
            {
                // Start comes back only when there is something to start.
                if (lbLicenseFiles.Items.Count > 0)
                {
                    btnStartService.Enabled = true;
                }
                btnStopService.Enabled = false;
                btnRereadLicenseFile.Enabled = false;
                Cursor.Current = Cursors.Default;
                return true;
            }
        }

        /// <summary>
        /// Warns in the message log about how many license-related variables are set. It collects
        /// the values of the four names below, matched ignoring case, from both the machine and the
        /// user scope, without removing duplicates. None set warns only when lbLicenseFiles is also
        /// empty; exactly one is silent; two or more warn. Example: LM_LICENSE_FILE set in both
        /// scopes counts as 2 and warns even when both values are identical.
        /// </summary>
        private void setEnvironmentVariableWarning()
        {
            IDictionary systemEnvironmentVariables = Environment.GetEnvironmentVariables(EnvironmentVariableTarget.Machine);
            IDictionary userEnvironmentVariables = Environment.GetEnvironmentVariables(EnvironmentVariableTarget.User);
            var listOfUniqueURYEnvironmentVariables = new List<string>();

            foreach (DictionaryEntry environmentVariable in systemEnvironmentVariables)
            {
                switch (environmentVariable.Key.ToString().ToUpper())
                {
                    case "LM_LICENSE_FILE":
                        listOfUniqueURYEnvironmentVariables.Add(environmentVariable.Value.ToString());
                        break;
                    case "SLBSLS_LICENSE_FILE":
                        listOfUniqueURYEnvironmentVariables.Add(environmentVariable.Value.ToString());
                        break;
                    case "SLBFD_LICENSE_FILE":
                        listOfUniqueURYEnvironmentVariables.Add(environmentVariable.Value.ToString());
                        break;
                    case "LMGRD.VELROREN_LICENSE_FILE":
                        listOfUniqueURYEnvironmentVariables.Add(environmentVariable.Value.ToString());
                        break;
                    default:
                        break;
                }
            }

            foreach (DictionaryEntry environmentVariable in userEnvironmentVariables)
            {
                switch (environmentVariable.Key.ToString().ToUpper())
                {
                    case "LM_LICENSE_FILE":
                        listOfUniqueURYEnvironmentVariables.Add(environmentVariable.Value.ToString());
                        break;
                    case "SLBSLS_LICENSE_FILE":
                        listOfUniqueURYEnvironmentVariables.Add(environmentVariable.Value.ToString());
                        break;
                    case "SLBFD_LICENSE_FILE":
                        listOfUniqueURYEnvironmentVariables.Add(environmentVariable.Value.ToString());
                        break;
                    case "LMGRD.VELROREN_LICENSE_FILE":
                        listOfUniqueURYEnvironmentVariables.Add(environmentVariable.Value.ToString());
                        break;
                    default:
                        break;
                }
            }
            if (0 == listOfUniqueURYEnvironmentVariables.Count)
            {
                if (lbLicenseFiles.Items.Count == 0)
                {
                    logger_.AppendLogEntry(LogMessageType.WARNING, "No environment variables set. Please check diagnostics file.");
                }
            }
            else if (1 < listOfUniqueURYEnvironmentVariables.Count)
            {
                logger_.AppendLogEntry(LogMessageType.WARNING, "Other license environment variables set. Please check diagnostics file.");
            }
        }

        //retrieves license server url
        private void getEnvironment()
        {
            // Fills lbLicensePaths from the saved server_favourites when any exist, and otherwise
            // from the environment variable named by use_env. The environment path merges the
            // machine value into the user value, shows the result without duplicates and saves it
            // as favourites, so later calls take the favourites branch instead.
            lbLicensePaths.Items.Clear();
            string[] old_value_set = configFileAccess_.getAttributes(ConfigNames.server_favourites);
            // With favourites, the group box keeps its designer title and env_changed_ is left
            // alone.
            if (old_value_set.Length > 0)
            {
                foreach (string new_value in old_value_set)
                {
                    lbLicensePaths.Items.Add(new_value);
                }
                setEnvironmentVariableWarning();
                return;
            }

            String value_set = "";
            String value_set_user = "";
            String variable_name = configFileAccess_.getAttribute(ConfigNames.use_env);
            gbEnvironmentControl.Text = "All license servers for " + variable_name;

            // Either value is null when the variable is unset in that scope.
            value_set_user = Environment.GetEnvironmentVariable(variable_name, EnvironmentVariableTarget.User);
            value_set = Environment.GetEnvironmentVariable(variable_name, EnvironmentVariableTarget.Machine);
            setEnvironmentVariableWarning();
            String[] all_values = null;
            if (value_set != null)
            {
                all_values = value_set.Split(';');
                // Machine entries missing from the user value are prepended one at a time from
                // last to first, which keeps their order: machine "a;b" with user "c" gives "b;c"
                // and then "a;b;c". Contains is a substring test, so a machine entry found inside
                // a longer user entry counts as present. Each addition sets env_changed_ and
                // enables Apply, so Apply later writes the merged list to the user variable.
                for (int i = (all_values.Length) - 1; i >= 0; i--)
                {
                    all_values[i] = all_values[i].Trim();
                    if (all_values[i].Length != 0)
                    {
                        try
                        {
                            if (!value_set_user.Contains(all_values[i]))
                            {
                                value_set_user = all_values[i] + ";" + value_set_user;
                                env_changed_ = true;
                                btnApply.Enabled = true;
                            }
                        }
                        catch (NullReferenceException)
                        {
                            // Reached when the user value is null. Concatenating null yields "",
                            // so machine "a" with no user value becomes "a;".
                            value_set_user = all_values[i] + ";" + value_set_user;
                            env_changed_ = true;
                            btnApply.Enabled = true;
                        }
                    }
                }
            }

            if (value_set_user != null)
            {
                // Blank and repeated entries are dropped. ListBox.Items.Contains compares with
                // Equals, so the duplicate test is exact and case-sensitive.
                all_values = value_set_user.Split(';');
                for (int i = 0; i < all_values.Length; i++)
                {
                    all_values[i] = all_values[i].Trim();
                    if (all_values[i].Length != 0)
                    {
                        if (!lbLicensePaths.Items.Contains(all_values[i]))
                        {
                            lbLicensePaths.Items.Add(all_values[i]);
                        }
                    }
                }
            }
            // Persisting the list here makes the favourites branch above take over on the next
            // call.
            configFileAccess_.setAttribute(ConfigNames.server_favourites, listBoxToString(lbLicensePaths));
        }

        //Converts Listbox List to String
        private String[] listBoxToString(System.Windows.Forms.ListBox lb)
        {
            // Copies each item's ToString in list order; an empty list box gives an empty array.
            String[] strItems = new String[lb.Items.Count];
            for (int i = 0; i < lb.Items.Count; i++)
            {
                strItems[i] = lb.Items[i].ToString();
            }
            return strItems;
        }

        //Retrieves all possible license enviroment variables and writes them to the message log
        private void getEnvironmentAllVariables()
        {
            // Records every license-related variable in both scopes, and values of the same names
            // directly under base_registry_key_, for the diagnostics log; nothing is changed. An
            // empty value and an unset variable both log as "not set". Load calls this after
            // switching base_registry_key_, so the registry part reads the Wow6432Node key where
            // that applies.
            String slbsls_system_value = ""; //System slbsls variable
            String slbsls_user_value = "";   //User slbsls variable
            String slbfd_system_value = "";  //System slbfd variable
            String slbfd_user_value = "";    //User slbfd variable
            String lmgrd_velroren_system_value = "";  //System lmgrd.velroren (old lmgrd) variable
            String lmgrd_velroren_user_value = "";    //User lmgrd.velroren (old lmgrd) variable
            String lm_system_value = "";     //System flexlm variable
            String lm_user_value = "";       //User flexlm variable
            Object license_file_value;        //Stores enviroment varaibles
            
            try
            {
                // Get all machine/system and user level environment variables
                IDictionary systemEnvironmentVariables = Environment.GetEnvironmentVariables(EnvironmentVariableTarget.Machine);
                IDictionary userEnvironmentVariables = Environment.GetEnvironmentVariables(EnvironmentVariableTarget.User);
                foreach (DictionaryEntry environmentVariable in systemEnvironmentVariables)
                {
                    switch (environmentVariable.Key.ToString().ToUpper())
                    {
                        case "LM_LICENSE_FILE":
                            lm_system_value = environmentVariable.Value.ToString();
                            break;
                        case "SLBSLS_LICENSE_FILE":
                            slbsls_system_value = environmentVariable.Value.ToString();
                            break;
                        case "SLBFD_LICENSE_FILE":
                            slbfd_system_value = environmentVariable.Value.ToString();
                            break;
                        case "LMGRD.VELROREN_LICENSE_FILE":
                            lmgrd_velroren_system_value = environmentVariable.Value.ToString();
                            break;
                        default:
                            break;
                    }
                }
                foreach (DictionaryEntry environmentVariable in userEnvironmentVariables)
                {
                    switch (environmentVariable.Key.ToString().ToUpper())
                    {
                        case "LM_LICENSE_FILE":
                            lm_user_value = environmentVariable.Value.ToString();
                            break;
                        case "SLBSLS_LICENSE_FILE":
                            slbsls_user_value = environmentVariable.Value.ToString();
                            break;
                        case "SLBFD_LICENSE_FILE":
                            slbfd_user_value = environmentVariable.Value.ToString();
                            break;
                        case "LMGRD.VELROREN_LICENSE_FILE":
                            lmgrd_velroren_user_value = environmentVariable.Value.ToString();
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (ArgumentNullException)
            {
                // Shown and then rethrown, so the exception leaves ConfigureServer_Load.
                MessageBox.Show("Error has occurred in getEnvironmentAllVariables ");
                throw;
            }

            logger_.AppendLogEntry(LogMessageType.INFO, "All the environment variables on user's machine used by flex and our products");

            logger_.AppendLogEntry(LogMessageType.INFO, "The LM_LICENSE_FILE system environment variable is" + (!lm_system_value.Equals("") ? " set to = " + lm_system_value : " not set"));
            logger_.AppendLogEntry(LogMessageType.INFO, "The LM_LICENSE_FILE user environment variable is" + (!lm_user_value.Equals("") ? " set to = " + lm_user_value : " not set"));
            logger_.AppendLogEntry(LogMessageType.INFO, "The SLBSLS_LICENSE_FILE system environment variable is" + (!slbsls_system_value.Equals("") ? " set to = " + slbsls_system_value : " not set"));
            logger_.AppendLogEntry(LogMessageType.INFO, "The SLBSLS_LICENSE_FILE user environment variable is" + (!slbsls_user_value.Equals("") ? " set to = " + slbsls_user_value: " not set"));
            logger_.AppendLogEntry(LogMessageType.INFO, "The SLBFD_LICENSE_FILE system environment variable is" + (!slbfd_system_value.Equals("") ? " set to = " + slbfd_system_value : " not set"));
            logger_.AppendLogEntry(LogMessageType.INFO, "The SLBFD_LICENSE_FILE user environment variable is" + (!slbfd_user_value.Equals("") ? " set to = " + slbfd_user_value : " not set"));
            logger_.AppendLogEntry(LogMessageType.INFO, "The LMGRD.VELROREN_LICENSE_FILE system environment variable is" + (!lmgrd_velroren_system_value.Equals("") ? " set to = " + lmgrd_velroren_system_value : " not set"));
            logger_.AppendLogEntry(LogMessageType.INFO, "The LMGRD.VELROREN_LICENSE_FILE user environment variable is" + (!lmgrd_velroren_user_value.Equals("") ? " set to = " + lmgrd_velroren_user_value : " not set"));

            //Registry setting for env_use_override
            logger_.AppendLogEntry(LogMessageType.INFO, "Registry setting under the following key " + base_registry_key_);
            try
            {
                // Registry.GetValue returns null when the value is missing. Other failures, such
                // as access errors, are logged as text.
                license_file_value = Registry.GetValue(base_registry_key_, "LMGRD.VELROREN_LICENSE_FILE", null);

                if (license_file_value != null)
                    logger_.AppendLogEntry(LogMessageType.INFO, "The registry value for LMGRD.VELROREN_LICENSE_FILE = " + license_file_value);

                license_file_value = Registry.GetValue(base_registry_key_, "SLBFD_LICENSE_FILE", null);
                if (license_file_value != null)
                    logger_.AppendLogEntry(LogMessageType.INFO, "The registry value for SLBFD_LICENSE_FILE = " + license_file_value);

                license_file_value = Registry.GetValue(base_registry_key_, "SLBSLS_LICENSE_FILE", null);
                if (license_file_value != null)
                    logger_.AppendLogEntry(LogMessageType.INFO, "The registry value for SLBSLS_LICENSE_FILE = " + license_file_value);

                license_file_value = Registry.GetValue(base_registry_key_, "LM_LICENSE_FILE", null);
                if (license_file_value != null)
                    logger_.AppendLogEntry(LogMessageType.INFO, "The registry value for LM_LICENSE_FILE = " + license_file_value);
            }
            catch (Exception ex)
            {
                logger_.AppendLogEntry(LogMessageType.ERROR, ex.ToString());
            }
        }

        //writes currently selected license urls to environment variable
        private void setEnvironment()
        {
            // Saves the server list as favourites and writes the chosen servers to the user-scope
            // variable named by use_env. read_one uses item 0 and read_two item 1, each with a
            // trailing ';'. When the chosen item does not exist, or read_all is checked, every
            // item is written. Example: ["27000@a", "@localhost"] gives "@localhost;" under
            // read_two and "27000@a;@localhost;" under read_all. An empty list writes "", which
            // deletes the user variable.
            String environment_value = "";
            int no_of_values = lbLicensePaths.Items.Count;

            configFileAccess_.deleteAttribute(ConfigNames.server_favourites);
            configFileAccess_.setAttribute(ConfigNames.server_favourites, listBoxToString(lbLicensePaths));

            if (radioButton_read_one.Checked && no_of_values > 0)
            {
                environment_value += lbLicensePaths.Items[0] + ";";
            }
            else if (radioButton_read_two.Checked && no_of_values > 1)
            {
                environment_value += lbLicensePaths.Items[1] + ";";
            }
            else
            {
                for (int i = 0; i < no_of_values; i++)
                {
                    environment_value += lbLicensePaths.Items[i] + ";";
                }
            }
            String variable_name = configFileAccess_.getAttribute(ConfigNames.use_env);
            Environment.SetEnvironmentVariable(variable_name, environment_value, EnvironmentVariableTarget.User);

            logger_.AppendLogEntry(LogMessageType.INFO, variable_name + " User Environment variable is set to = " + environment_value);
            logger_.AppendLogEntry(LogMessageType.INFO, "Using servers: " + environment_value);
            // Rechecked after writing so that the warning reflects the new user value.
            setEnvironmentVariableWarning();
        }
        #endregion

        #region xxx - not documentated
        //adds all licenses listed in the service registry entry or in the config file
        private void getLicenseFile()
        {
            // Rebuilds lbLicenseFiles and listoflicensefiles from the stored list: the service's
            // License registry value when the checkbox is checked, else the config store's
            // license_files. In the normal paths every entry is revalidated through readLicFile
            // and the surviving list is written back with setLicenseFile, so rejected files drop
            // out of the stored value: "a.lic;bad.lic" with bad.lic rejected is stored again as
            // "a.lic". Both lists are cleared first, so a missing or empty value leaves them
            // empty.
            lbLicenseFiles.Items.Clear();
            listoflicensefiles.Clear();

            string value = "";
            object filepath;
            if (cbConfigureAsService.Checked)
            {
                filepath = Registry.GetValue(base_registry_key_ + @"\" + service_name_, "License", null);
            }
            else
            {
                filepath = configFileAccess_.getAttribute(ConfigNames.license_files);
            }
            if (filepath != null)
            {
                string paths = filepath.ToString();
                if (paths == "")
                {
                    return;
                }

                // File mode expects file paths. When the first entry is a folder, as folder mode
                // stores it, the method returns with empty lists and writes nothing back.
                if (configFileAccess_.getAttribute(ConfigNames.file_location_type) == "file")
                {
                    logger_.AppendLogEntry(LogMessageType.INFO, " The following license files are being used= " + paths);
                    string[] files = paths.Split(';');
                    var lic_atrib = new FileInfo(files[0]);
                    if ((lic_atrib.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        return;
                    }
                    for (int i = 0; i < files.Length; i++)
                    {
                        if (files[i].Length != 0)
                        {
                            // Only the basic check runs here ("False"), so loading never writes a
                            // vendor port into the files.
                            value = readLicFile(files[i], "False");
                            if (value != null)
                            {
                                // File-mode entries keep their case; FindStringExact matches
                                // them ignoring case, as btnRemoveLicenseFile_Click does.
                                if (lbLicenseFiles.FindStringExact(value) == ListBox.NoMatches)
                                {
                                    lbLicenseFiles.Items.Add(value);
                                }
                            }
                        }
                    }

                    setLicenseFile();
                }
                else
                {
                    logger_.AppendLogEntry(LogMessageType.INFO, "The following license folder is being used= " + paths);
                    try
                    {
                        // Folder mode takes a single folder. A value holding ';' is ignored
                        // entirely: nothing is listed and nothing is written back.
                        if (paths.Length != 0 && !paths.Contains(";"))  //Only want one directory in a variable.
                        {
                            var lic_atrib = new FileInfo(paths);
                            if ((lic_atrib.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
                            {
                                return;
                            }


                            int counter = 0;
                            // The "*.lic" pattern skips files that the add and combine paths
                            // renamed to ".INVALID" or ".BAK". The folder is listed only if at
                            // least one file validates, and failing files are only logged here,
                            // not renamed.
                            string[] files = Directory.GetFiles(paths, "*.lic");
                            foreach (string licfile in files)
                            {
                                value = readLicFile(licfile, "False");
                                if (value != null)
                                {
                                    counter++;
                                }
                                else
                                {
                                    logger_.AppendLogEntry(LogMessageType.ERROR, "The following license file contains errors: " + licfile + "  in folder: " + paths);
                                }
                            }

                            if (!lbLicenseFiles.Items.Contains(paths) && counter > 0)
                            {
                                lbLicenseFiles.Items.Add(paths);
                            }


                            setLicenseFile();
                        }
                    }
                    catch (IOException ex)
                    {

                        logger_.AppendLogEntry(LogMessageType.ERROR, "The following error occurred when reading this directory: " + paths + " " + ex.Message);
                        // Written back even after an IO error, which can store an empty list.
                        setLicenseFile();
                    }

                }
            }
        }

        //writes already read license urls to registry for any licenses selected to use the windows service
        private void setLicenseFile()
        {
            // Stores lbLicenseFiles, joined as in StartProcess, in the service's License registry
            // value when the checkbox is checked and in the config store otherwise; each call
            // writes only one of the two. A registry write refused with
            // UnauthorizedAccessException is logged, and the old value stays.
            String license_files = "";
            for (int i = 0; i < lbLicenseFiles.Items.Count - 1; i++)
            {
                license_files += lbLicenseFiles.Items[i] + ";";
            }
            if (lbLicenseFiles.Items.Count != 0)
            {
                license_files += lbLicenseFiles.Items[lbLicenseFiles.Items.Count - 1];
            }

            try
            {
                if (cbConfigureAsService.Checked)
                {
                    Registry.SetValue(base_registry_key_ + @"\" + service_name_, "License", license_files);
                }
                else
                {
                    configFileAccess_.setAttribute(ConfigNames.license_files, license_files);
                }
            }
            catch (System.UnauthorizedAccessException)
            {
                logger_.AppendLogEntry(LogMessageType.ERROR, "User does not have permission to write to the registry.");
            }
        }

        //reads licence files to test validity and add server a list
        private string readLicFile(string Lic, string chkhostid)
        {
            // Validates one license file or folder entry and returns the path unchanged when it is
            // accepted, or null otherwise. chkhostid must be the exact string "True" to run the
            // host id check and write the vendor port; callers pass either the config store's
            // check_hostID or "False". An accepted file has its changes saved and is added to
            // listoflicensefiles unless one with the same ToString, ignoring case, is already
            // there. Exception types not caught below propagate to the caller.
            var temp_lic_file = new LicenseFile(Lic, configFileAccess_.getAttribute(ConfigNames.vendor_port_number), userport, logger_);
            bool add = true;
            if (temp_lic_file.readLicFile(true))
            {
                try
                {
                    if (chkhostid == "True")
                    {
                        temp_lic_file.checkFile_AND_hostID();
                        temp_lic_file.write_vendor_port(configFileAccess_.getAttribute(ConfigNames.vendor_port_number));
                    }
                    else
                    {
                        temp_lic_file.checkFile();
                    }
                    temp_lic_file.saveChanges();
                    logger_.AppendLogEntry(LogMessageType.INFO, "License file added successfully");

                    foreach (var y in listoflicensefiles)
                    {
                        if (y.ToString().ToLower() == temp_lic_file.ToString().ToLower())
                        {
                            add = false;
                        }
                    }

                    if (add)
                    {
                        listoflicensefiles.Add(temp_lic_file);
                    }
                    return Lic;
                }
                catch (ServerLineIncorrect exc)
                {
                    logger_.AppendLogEntry(LogMessageType.ERROR, exc.Message);
                }
                catch (UnknownElementOnVendorLine exc)
                {
                    logger_.AppendLogEntry(LogMessageType.ERROR, @"Problem adding license file " + Lic + ". Error message: " + exc.Message);
                }
                catch (NonVELRORENDaemon exc)
                {
                    logger_.AppendLogEntry(LogMessageType.ERROR, @"Problem adding license file " + Lic + ". Error message: " + exc.Message);
                }
                catch (MultipleLinesFound exc)
                {
                    logger_.AppendLogEntry(LogMessageType.ERROR, @"Problem adding license file " + Lic + ". Error message: " + exc.Message);
                }
                catch (TwoServerLinesException exc)
                {
                    logger_.AppendLogEntry(LogMessageType.ERROR, @"Problem adding license file " + Lic + ". Error message: " + exc.Message);
                }
                catch (HostIDNotFound exc)
                {
                    logger_.AppendLogEntry(LogMessageType.ERROR, @"Problem adding license file " + Lic + ". Error message: " + exc.Message);
                }
                catch (ExpiredFeatures exc)
                {
                    // When all features have expired, the file is rejected. Some expired or nearly
                    // expired features are accepted with warnings: with 5 features and 2 expired,
                    // the 2 are listed and the file is saved and kept. An ExpiredFeatures with
                    // neither list filled and not all features expired falls through to null.
                    if (exc.expiredfeatures.Count == exc.totalfeatures)
                    {
                        logger_.AppendLogEntry(LogMessageType.ERROR, @"Problem adding license file " + Lic + ". All features have expired. Error message: " + exc.Message);
                    }
                    else if (exc.expiredfeatures.Count > 0 || exc.nearlyexpiredfeatures.Count > 0)
                    {
                        //All warnings.
                        logger_.AppendLogEntry(LogMessageType.WARNING, @"The features in the license file " + Lic + " are either expired or expiring. Error message: " + exc.Message);

                        foreach (string expiredfeature in exc.expiredfeatures)
                        {
                            logger_.AppendLogEntry(LogMessageType.WARNING, "The following feature has expired " + expiredfeature);
                        }
                        foreach (FeatureExpiry ExpiringFeature in exc.nearlyexpiredfeatures)
                        {
                            logger_.AppendLogEntry(LogMessageType.WARNING, "The following feature " + ExpiringFeature.featurename + " will expire in " + ExpiringFeature.daysleft + " days");
                        }
                        temp_lic_file.saveChanges();

                        foreach (var y in listoflicensefiles)
                        {
                            if (y.ToString().ToLower() == temp_lic_file.ToString().ToLower())
                            {
                                add = false;
                            }
                        }

                        if (add)
                        {
                            listoflicensefiles.Add(temp_lic_file);
                        }
                        return Lic;
                    }
                }
                catch (System.UnauthorizedAccessException)
                {
                    MessageBox.Show(@"You do not have permission to edit the following file: " + Lic, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // Every caught rejection ends here; the permission case also shows a message box.
                return null;
            }
            else
            {
                logger_.AppendLogEntry(LogMessageType.ERROR, @"Error: Cannot access a license file. Check diagnostics");
                return null; //error in cannot access license file part
            }
        }

        //searches process to determine if old lmgrd, new slbsls or flexeraserver are running
        private string srhProcess()
        {
            // Returns the name of the first vendor daemon found running, checking the current,
            // old, new and beta names in that order, or null when none runs. With both slbfd and
            // slbsls running, slbfd is returned.
            Process[] license_process;
            Process[] old_vndr_process;
            Process[] vndr_process;
            Process[] beta_vndr_process;

            license_process = Process.GetProcessesByName(current_vndr_exe_name_);
            old_vndr_process = Process.GetProcessesByName(old_vndr_exe_name_);
            vndr_process = Process.GetProcessesByName(new_vndr_exe_name_);
            beta_vndr_process = Process.GetProcessesByName(beta_vndr_exe_name_);

            if (license_process.Length != 0)
            {
                return current_vndr_exe_name_;
            }
            else if (old_vndr_process.Length != 0)
            {
                return old_vndr_exe_name_;
            }
            else if (vndr_process.Length != 0)
            {
                return new_vndr_exe_name_;
            }
            else if (beta_vndr_process.Length != 0)
            {
                return beta_vndr_exe_name_;
            }

            return null;
        }

        //if ECLIPSE is installed it will retrieve license url from $eclrc.bat and replace with @localhost or automatic port number
        private void findeclrc()
        {
            // Looks for a $eclrc.bat reached through PATH and points its license entries at the
            // local server. The file is logged line by line and its "SET LM_LICENSE_FILE" value is
            // kept. Entries with ':' or %ECLARCH% are read as license files, and each one
            // readLicFile accepts is added to lbLicenseFiles and replaced by "@localhost" or
            // "<port>@localhost". The file itself is not changed here; btnStartService_Click does
            // that through Repl when eclrc_chg_ is set.
            string path = System.Environment.GetEnvironmentVariable("PATH");
            string value = "";
            string macros = "";
            if (path != null)
            {
                string[] paths = path.Split(';');
                for (int i = 0; i < paths.Length; i++)
                {
                    if (paths[i].Length != 0)
                    {
                        // Both PATH tests are case-sensitive substring matches on the raw entry.
                        if (paths[i].Contains("ecl\\home"))
                        {
                            eclpath = paths[i];
                            eclpath = eclpath + @"\$eclrc.bat";
                            if (!File.Exists(eclpath))
                            {
                                logger_.AppendLogEntry(LogMessageType.ERROR, "The following file " + eclpath + " does not exist. Please verify your ECLIPSE installation.");
                            }
                            else
                            {
                                string iline;
                                System.IO.StreamReader file = System.IO.File.OpenText(eclpath);
                                logger_.AppendLogEntry(LogMessageType.INFO, eclpath + " contains the following:");
                                while ((iline = file.ReadLine()) != null)
                                {
                                    logger_.AppendLogEntry(LogMessageType.INFO, iline);

                                    // Only lines starting exactly with "SET LM_LICENSE_FILE"
                                    // count, and a later such line overwrites an earlier one.
                                    if (iline.StartsWith("SET LM_LICENSE_FILE"))
                                    {
                                        int pos = iline.IndexOf("=");
                                        LM_LICENSE_FILE = iline.Substring(pos + 1);
                                    }
                                }
                                file.Close();
                                file.Dispose();
                            }
                        }
                        if (paths[i].Contains("ecl\\macros"))
                        {
                            macros = paths[i];
                        }
                    }
                }
            }

            // LM_LICENSE_FILE starts as "" and is never null here, so this block always runs; with
            // nothing found it splits into one empty entry and adds nothing.
            if (LM_LICENSE_FILE != null)
            {
                string[] all_values = LM_LICENSE_FILE.Split(';');
                for (int i = 0; i < all_values.Length; i++)
                {
                    if (all_values[i].Length != 0)
                    {
                        // A ':' marks a path, as in a drive letter, so "27000@srv" is left
                        // untouched while "C:\lic\a.lic" is checked.
                        if (all_values[i].Contains(":") || all_values[i].Contains("%ECLARCH%"))   //checks if server or file
                        {
                            if (all_values[i].Contains("%ECLARCH%"))     //checks if contains fieldsimlibs macro
                            {
                                string temp = all_values[i];
                                // Only the exact text "%ECLARCH%\MACROS" is replaced, by the PATH
                                // entry containing "ecl\macros"; other %ECLARCH% forms reach
                                // readLicFile unexpanded.
                                temp = temp.Replace("%ECLARCH%\\MACROS", macros);
                                all_values[i] = temp;
                            }
                            value = readLicFile(all_values[i], "False");
                            if (value != null)
                            {
                                //write license urls to environment for user 
                                if (userport.getPortNum() == "0")
                                {
                                    all_values[i] = "@localhost";
                                    eclrc_chg_ = true;
                                }
                                else
                                {
                                    all_values[i] = userport.getPortNum() + "@localhost";
                                    eclrc_chg_ = true;
                                }

                                // A newly listed file also sets license_files_changed_ so that
                                // Apply stores it.
                                if (lbLicenseFiles.FindStringExact(value) == ListBox.NoMatches)
                                {
                                    license_files_changed_ = true;
                                    lbLicenseFiles.Items.Add(value);
                                }
                            }
                        }
                    }
                }

                // Rejoins every non-empty entry with a trailing ';'. With port "0",
                // "C:\lic\a.lic;27000@srv" with a.lic valid becomes "@localhost;27000@srv;"; with
                // port "27001" the first entry would be "27001@localhost".
                for (int i = 0; i < all_values.Length; i++)
                {
                    if (all_values[i].Length != 0)
                    {
                        neweclstring = neweclstring + all_values[i] + ";";
                    }
                }
            }
        }

        //checks if other servers are linked to the SLBLS100 service and stops and removes them if desired
        private bool chkExstingSrv()
        {
            // Looks for other license services registered under base_registry_key_ and for running
            // legacy daemons, and returns true when this tool may go on to set up its own server.
            // A running service whose license files all pass LicenseFile.checkFile is offered for
            // stopping. A mix of passing files and NonVELRORENDaemon failures blocks the tool, and
            // services whose files all fail that way are left alone. Once a service has been
            // stopped the method returns true at once, so later subkeys and the daemon check are
            // skipped. On false the license buttons are disabled in most branches, and Load skips
            // its start-up sequence.
            bool allServerVELROREN, noVELRORENServer;

            try
            {
                // Ex: HKEY_LOCAL_MACHINE\SOFTWARE\FLEXlm License Manager
                var registryPathFragment = base_registry_key_.Split('\\');
                registryPathFragment[0] = "";
                string basePath = String.Join("\\", registryPathFragment).TrimStart('\\');
                RegistryKey softwareRootLicenseServer = Registry.LocalMachine.OpenSubKey(basePath, false);
                // A missing base key leaves softwareRootLicenseServer null here. The
                // NullReferenceException that follows is caught below and leads to the
                // legacy-process check.
                string[] subKeyNames = softwareRootLicenseServer.GetSubKeyNames();
                string lic_files_chk = "";


                foreach (string s_name in subKeyNames)
                {
                    // Reset for each service. allServerVELROREN stays true while no file reports
                    // NonVELRORENDaemon, which includes a service with no license files at all.
                    allServerVELROREN = true;     //flags if any products licensed are not Fennovik
                    noVELRORENServer = false; //flags if any licences are Fennovik

                    if (!string.Equals(s_name, service_name_, StringComparison.OrdinalIgnoreCase))
                    {
                        // The subkey name is taken as a service name. When no such service exists,
                        // reading Status throws InvalidOperationException, which is handled at the
                        // end of the loop.
                        ServiceController exsting_service = new ServiceController(s_name);
                        try
                        {
                            if (exsting_service.Status == ServiceControllerStatus.Running)
                            {
                                logger_.AppendLogEntry(LogMessageType.INFO, "The following service " + s_name + " is running on your machine and is using the following license files:");
                                RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey(basePath + "\\" + s_name, false);

                                String[] valueNames = serviceKey.GetValueNames();
                                foreach (string valueName in valueNames)
                                {
                                    if (valueName == "License")
                                    {
                                        lic_files_chk = serviceKey.GetValue(valueName).ToString();
                                    }
                                }

                                // Per file: a pass sets noVELRORENServer, while NonVELRORENDaemon
                                // or an unreadable file clears allServerVELROREN. Any other
                                // exception from checkFile changes neither flag.
                                string[] lic_files = lic_files_chk.Split(';');
                                for (int i = 0; i < lic_files.Length; i++)
                                {
                                    if (lic_files[i].Length != 0)
                                    {

                                        var temp_lic_file = new LicenseFile(lic_files[i], configFileAccess_.getAttribute(ConfigNames.vendor_port_number), userport, logger_);
                                        if (temp_lic_file.readLicFile(true))
                                        {
                                            try
                                            {
                                                temp_lic_file.checkFile();
                                                noVELRORENServer = true;  //flags if any licences are Fennovik
                                            }
                                            catch (NonVELRORENDaemon exc)
                                            {
                                                logger_.AppendLogEntry(LogMessageType.ERROR, exc.Message);
                                                allServerVELROREN = false;
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        else
                                        {
                                            logger_.AppendLogEntry(LogMessageType.ERROR, "Cannot access license files in service " + s_name);
                                            allServerVELROREN = false;
                                        }
                                    }//length
                                }// I cycle through license_files

                                // Example: two files that both pass keep allServerVELROREN true
                                // and lead to the prompt. One pass and one NonVELRORENDaemon reach
                                // the mixed-files block below. Only failures skip both blocks, and
                                // the loop moves on to the next service.
                                if (allServerVELROREN)// Only for server with exclusively VELROREN licences
                                {
                                    string diag_text = null;
                                    if (configFileAccess_.getAttribute(ConfigNames.file_location_type) == "file")
                                        diag_text = "Existing Fennovik license service detected: " + s_name + ". Do you wish to stop " + s_name + " and integrate it with the new service your are creating ?";
                                    else
                                        diag_text = "Existing Fennovik license service detected: " + s_name + ". Do you wish to stop " + s_name + " and create a new service ?";

                                    if (DialogResult.Yes == MessageBox.Show(diag_text, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                                    {
                                        try
                                        {
                                            // Stop only requests the stop; the code moves on
                                            // without waiting for the service to reach Stopped.
                                            exsting_service.Stop();

                                            // 4 is the Windows start type for a disabled service,
                                            // so the stopped service does not come back at the
                                            // next boot.
                                            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\" + s_name, "Start", 4);
                                            logger_.AppendLogEntry(LogMessageType.INFO, "The following service " + s_name + " was stopped by the licensing tool");
                                            if (configFileAccess_.getAttribute(ConfigNames.file_location_type) == "file")
                                            {
                                                // In file mode the stopped service's files that
                                                // readLicFile accepts are taken into this tool's
                                                // list; in folder mode they are not.
                                                for (int j = 0; j < lic_files.Length; j++)
                                                {
                                                    if (lic_files[j].Length != 0)
                                                    {
                                                        if (readLicFile(lic_files[j], "False") != null && lbLicenseFiles.FindStringExact(lic_files[j]) == ListBox.NoMatches)
                                                        {
                                                            lbLicenseFiles.Items.Add(lic_files[j]);
                                                        }
                                                    }
                                                }
                                                // Stored now, since Load rebuilds the list from the store next.
                                                setLicenseFile();
                                            }
                                            return true;
                                        }
                                        catch (InvalidOperationException)
                                        {
                                            if (!adminUser)
                                            {
                                                MessageBox.Show("Unable to stop the license server, because you do not have permission", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                logger_.AppendLogEntry(LogMessageType.ERROR, "The user attempted to stop " + s_name + " but did not have permission.");
                                                btnAddLicenseFile.Enabled = false;
                                                btnStartService.Enabled = false;
                                                btnStopService.Enabled = false;
                                                btnRereadLicenseFile.Enabled = false;
                                                btnRemoveLicenseFile.Enabled = false;
                                                return false;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show(@"Cannot create new license service until existing license service : " + s_name + " is stopped.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        logger_.AppendLogEntry(LogMessageType.INFO, "The user decided not to stop " + s_name + " license server.");
                                        btnAddLicenseFile.Enabled = false;
                                        btnStartService.Enabled = false;
                                        btnStopService.Enabled = false;
                                        btnRereadLicenseFile.Enabled = false;
                                        btnRemoveLicenseFile.Enabled = false;
                                        return false;
                                    }
                                }// allserverVELROREN

                                if (!allServerVELROREN & noVELRORENServer)
                                {
                                    MessageBox.Show("Existing license service detected: " + s_name + " This contains both Fennovik and non-Fennovik license files. Please contact your IT department to proceed.", this.Text);
                                    logger_.AppendLogEntry(LogMessageType.INFO, "Existing license service " + s_name + " is running.");
                                    logger_.AppendLogEntry(LogMessageType.INFO, "The following license service " + s_name + " contained Fennovik and non-Fennovik license files. ");
                                    btnAddLicenseFile.Enabled = false;
                                    btnStartService.Enabled = false;
                                    btnStopService.Enabled = false;
                                    btnRereadLicenseFile.Enabled = false;
                                    btnRemoveLicenseFile.Enabled = false;
                                    return false;

                                }
                            }
                            else if (exsting_service.Status == ServiceControllerStatus.Stopped)
                            {
                                logger_.AppendLogEntry(LogMessageType.INFO, "The following service " + s_name + " was detected and was not running.");
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            // The subkey belongs to no installed service. An administrator has it
                            // removed so later runs no longer see it; other users leave it.
                            if (adminUser)
                            {
                                RegistryKey writableRoot = Registry.LocalMachine.OpenSubKey(basePath, true);
                                if (writableRoot != null)
                                {
                                    writableRoot.DeleteSubKey(s_name);
                                }
                            }
                        }
                    } //s_name
                }//s_name
            }
            catch (NullReferenceException)
            {
                // Reached when the base key is missing. Only the current and old daemon names
                // count as legacy, so a running slbsls or beta daemon passes without a prompt.
                // Both answers return, so the block after this catch repeats the check only when
                // this one found nothing to ask about.
                string LicFileMatchvendor = srhProcess();
                if (LicFileMatchvendor != null)
                {
                    if (LicFileMatchvendor.Equals(old_vndr_exe_name_, StringComparison.CurrentCultureIgnoreCase) ||
                        LicFileMatchvendor.Equals(current_vndr_exe_name_, StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (DialogResult.Yes == MessageBox.Show(@"A legacy Fennovik daemon has been detected. This daemon must be stoppped in order to start a new license server. Do you wish to stop the legacy daemon ?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                        {
                            if (StopProcess())
                            {
                                logger_.AppendLogEntry(LogMessageType.INFO, "Existing license process " + LicFileMatchvendor + " was running. The user choose to terminate this process.");
                                return true;
                            }
                            else
                            {
                                logger_.AppendLogEntry(LogMessageType.ERROR, "Existing license process " + LicFileMatchvendor + " was running. The user choose to terminate this process but this failed.");
                                return false;
                            }
                        }
                        else
                        {
                            MessageBox.Show("You willl not be able to create a new license server until " + LicFileMatchvendor + " is stopped.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            logger_.AppendLogEntry(LogMessageType.INFO, "Existing license process " + LicFileMatchvendor + " is running.");

                            btnAddLicenseFile.Enabled = false;
                            btnStartService.Enabled = false;
                            btnStopService.Enabled = false;
                            btnRereadLicenseFile.Enabled = false;
                            btnRemoveLicenseFile.Enabled = false;
                            return false;
                        }
                    }
                }
            }
            
            {
                // The same legacy-daemon check, for the normal end of the loop and for a catch
                // above that found no legacy daemon.
                string LicFileMatchvendor = srhProcess();
                if (LicFileMatchvendor != null)
                {
                    if (LicFileMatchvendor.Equals(old_vndr_exe_name_, StringComparison.CurrentCultureIgnoreCase) ||
                        LicFileMatchvendor.Equals(current_vndr_exe_name_, StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (DialogResult.Yes == MessageBox.Show(@"A legacy Fennovik daemon has been detected. This daemon must be stoppped in order to start a new license server. Do you wish to stop the legacy daemon ?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                        {
                            if (StopProcess())
                            {
                                logger_.AppendLogEntry(LogMessageType.INFO, "Existing license process " + LicFileMatchvendor + " was running. The user choose to terminate this process.");
                                return true;
                            }
                            else
                            {
                                logger_.AppendLogEntry(LogMessageType.ERROR, "Existing license process " + LicFileMatchvendor + " was running. The user choose to terminate this process but this failed.");
                                return false;
                            }
                        }
                        else
                        {
                            MessageBox.Show("You willl not be able to create a new license server until " + LicFileMatchvendor + " is stopped.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            logger_.AppendLogEntry(LogMessageType.INFO, "Existing license process " + LicFileMatchvendor + " is running. The user choose not to stop terminate this process.");

                            btnAddLicenseFile.Enabled = false;
                            btnStartService.Enabled = false;
                            btnStopService.Enabled = false;
                            btnRereadLicenseFile.Enabled = false;
                            btnRemoveLicenseFile.Enabled = false;
                            return false;
                        }
                    }
                }
            }
            // No conflict was found, or nothing needed an answer from the user.
            return true;
        }
        #endregion

        #region  xxx - not documentated

        //Replace string in text file for eclipse or intersect batch files to use license urls configured
        private bool Repl(string lm, string value, string fn)
        {
            // Replaces every occurrence of lm with value in the file fn and keeps the old file as
            // a backup. The whole text is read, the original is moved to a backup named from the
            // file name with its dots turned into '-' plus a timestamp and ".BAK", and the new
            // text is written to fn with File.CreateText. Example: "D:\ecl\home\$eclrc.bat" gives
            // "$eclrc-" + timestamp + ".BAK"; that name has no folder part, so MoveTo resolves it
            // against the process's current directory.
            try
            {
                System.IO.StreamReader sr = System.IO.File.OpenText(fn);
                String s = sr.ReadToEnd().Replace(lm, value);
                sr.Close();
                sr.Dispose();
                var fi = new System.IO.FileInfo(fn);
                string timestamp = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                String backupName = System.IO.Path.ChangeExtension(fn, "");
                String[] pathParts = backupName.Split(System.IO.Path.DirectorySeparatorChar);
                backupName = pathParts[pathParts.Length - 1].Replace(".", "-");
                fi.MoveTo(backupName + timestamp + ".BAK");
                logger_.AppendLogEntry(LogMessageType.INFO, "The backup of this file is called : " + backupName + timestamp + ".BAK");

                // If writing fails after the move, the original text remains only in the backup.
                System.IO.StreamWriter sw = System.IO.File.CreateText(fn);
                sw.Write(s);
                sw.Close();
                sw.Dispose();
                return true;
            }
            catch (System.UnauthorizedAccessException)
            {
                // Returns false after a permission error, with a message box, or after any other
                // SystemException, which includes IO errors, with a log entry.
                MessageBox.Show("You do not have permission to edit the following file: " + fn, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                logger_.AppendLogEntry(LogMessageType.ERROR, @"You do not have permission to edit the following file: " + fn);
                return false;
            }
            catch (SystemException ex)
            {
                logger_.AppendLogEntry(LogMessageType.ERROR, "Exeception occurred : " + ex.ToString());
                return false;
            }
        }

        //checks if lmutil needed to check flex server is able to start - returns true if license valid and false if license is not valid
        private string chklmgrd()
        {
            // Asks lmutil lmstat about the local server and returns a three-way string. It gives
            // "true" when any output line contains "slbsls: UP", null when lmutil ran but no such
            // line appeared, and "false" when running lmutil threw, which is logged as lmutil
            // missing. bgwStartServer_DoWork retries only on null. Example: port "27001" runs
            // "lmstat -c 27001@localhost", while port "0" drops the number.
            String value = null;
            Process proc = new Process();
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.CreateNoWindow = true;
            proc.StartInfo.RedirectStandardOutput = true;

            try
            {
                proc.StartInfo.FileName = System.Windows.Forms.Application.StartupPath + @"\lmutil";
                if (userport.getPortNum() == "0")
                {
                    proc.StartInfo.Arguments = " lmstat -c @localhost";
                }
                else
                {
                    proc.StartInfo.Arguments = " lmstat -c " + userport.getPortNum() + "@localhost";
                }
                proc.Start();
                // Standard output is read to the end before WaitForExit, so lmutil cannot stall on
                // a full output pipe while this thread waits.
                String output = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();

                String[] element = output.Split('\n');
                foreach (String iline in element)
                {
                    if (iline.Contains(new_vndr_exe_name_ + ": UP"))
                    {
                        value = "true" ;
                    }
                }

                if (value == "true")
                {
                    return "true";
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                logger_.AppendLogEntry(LogMessageType.ERROR, "lmutil is missing from the following directory " + System.Windows.Forms.Application.StartupPath);
                return "false";
            }
        }

        //Control Changed events for radio buttons

        private void radioButton_read_all_CheckedChanged(object sender, EventArgs e)
        {
            // Fires for the button being checked and for the one being unchecked. Only the newly
            // checked one marks env_changed_ and enables Apply, and the cursor changes have no
            // lasting effect. recallRadioButtonSelection in Load can fire it too.
            if (radioButton_read_all.Checked == true)
            {
                Cursor.Current = Cursors.WaitCursor;
                Cursor.Current = Cursors.Default;
                env_changed_ = true;
                btnApply.Enabled = true;
            }
        }

        private void radioButton_read_one_CheckedChanged(object sender, EventArgs e)
        {
            // Same behaviour as radioButton_read_all_CheckedChanged, for the first-server-only
            // choice.
            if (radioButton_read_one.Checked == true)
            {
                Cursor.Current = Cursors.WaitCursor;

                Cursor.Current = Cursors.Default;
                env_changed_ = true;
                btnApply.Enabled = true;
            }
        }

        private void radioButton_read_two_CheckedChanged(object sender, EventArgs e)
        {
            // Same behaviour as radioButton_read_all_CheckedChanged, for the second-server-only
            // choice.
            if (radioButton_read_two.Checked == true)
            {
                Cursor.Current = Cursors.WaitCursor;

                Cursor.Current = Cursors.Default;
                env_changed_ = true;
                btnApply.Enabled = true;
            }
        }
        #endregion

        // Displays the machine information page when the user selects "File" -> "Machine Information"
        private void machineInformationToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Shows the machine information modally; nothing is read back from it.
            var machineInformation = new CMInfo();
            machineInformation.ShowDialog();
        }

        //adds the local server url for the given port to the server list and shows the port number
        public void addPortNum(int port)
        {
            // Adds the local server entry for port to lbLicensePaths unless it is already there
            // under "localhost" or under this machine's host name, then shows the port in
            // tbPortNum. Example: port 27001 on host WS1 adds "27001@localhost" unless
            // "27001@localhost" or "27001@WS1" is listed; port 0 uses "@localhost" and shows
            // "Automatic". Once Load has attached tbPortNum_TextChanged, the text change here also
            // marks the port as changed.
            string mHostName = Dns.GetHostName();
            if (port == 0)
            {
                if (!lbLicensePaths.Items.Contains("@localhost") && !lbLicensePaths.Items.Contains("@" + mHostName))
                {

                    env_changed_ = true;
                    btnApply.Enabled = true;
                    lbLicensePaths.Items.Add("@localhost");
                }
            }
            else
            {
                if (!lbLicensePaths.Items.Contains(port + "@localhost") && !lbLicensePaths.Items.Contains(port + "@" + mHostName))
                {
                    env_changed_ = true;
                    btnApply.Enabled = true;
                    lbLicensePaths.Items.Add(port + "@localhost");
                }
            }

            if (port == 0)
            {
                tbPortNum.Text = "Automatic";
            }
            else
            {
                tbPortNum.Text = port.ToString();
            }
        }

        public void configfilechgs()
        {
            // Reloads the form after the advanced options changed the config store: first the
            // server list, then the license list, then the environment variable, which
            // setEnvironment rewrites even if the server list did not change. Start is enabled
            // only when files are listed and Add is enabled, since Add is disabled while a server
            // runs. The log path is refreshed last; none of the calls above read it.
            getEnvironment();
            getLicenseFile();
            setEnvironment();

            if (lbLicenseFiles.Items.Count > 0 && btnAddLicenseFile.Enabled)
            {
                btnStartService.Enabled = true;
            }
            else
            {
                btnStartService.Enabled = false;
            }

            //change button_names when go to folder usage
            if (configFileAccess_.getAttribute(ConfigNames.file_location_type) == "file")
            {
                btnAddLicenseFile.Text = "Add license file...";
                btnRemoveLicenseFile.Text = "Remove license file...";
            }
            else
            {
                btnAddLicenseFile.Text = "Add license folder...";
                btnRemoveLicenseFile.Text = "Remove license folder...";
            }
            //change log name to updated config file details
            log_file_name_ = configFileAccess_.getAttribute(ConfigNames.dbg_file_name);
        }

        /// <summary>
        /// Runs the start-up sequence in order: the permission check, collaborators, the registry
        /// hive, diagnostics to the log, log file creation, the server list, the conflict check,
        /// and then detection of an installed service or running daemon, which decides the button
        /// states and whether Apply starts out enabled. The registry reads depend on
        /// base_registry_key_ being switched before them.
        /// </summary>
        private void ConfigureServer_Load(object sender, EventArgs e)
        {
            // Warn the user who tries to use administrator mode even though they are only
            // allowed to run in non-administrator mode
            // Reason: User downloaded a new licensing pack, so is trying to configure it
            // Determine license mode (defaults to non-admin)
            if (IsServiceAlreadyConfigured() && !AdminUserCheck.UserRolesEnabled())
            {
                // The check above runs before base_registry_key_ is switched further down, so it
                // looks under the key the field was initialised with. Only users without admin
                // roles are turned away, and the tool exits.
                MessageBox.Show("The License server is installed and configured with admin rights.  You are running without Admin rights.\n\nIf you wish to run the License Tool without admin rights, start it once more with admin rights, unselect the 'Start automatically with Windows' option, press OK, then finally restart the Tool.\n\nSee the documentation for a full explanation of the different user capabilities.", @"Fennovik Licensing");
                Application.Exit();
                return;
            }

            InitialiseMainFormTooltips();

            //userport is the FIRST used instance
            userport = new Port(this);
            // Created here rather than in the constructor, so handlers that use it only work after
            // Load.
            listoflicensefiles = new List<LicenseFile>();

            licenseServerListManager = new LicenseServerList();
            // The server history is kept under this path, separate from base_registry_key_.
            licenseServerListManager.Initialize(@"Software\Fennovik\LicenseTool");

            licenseServers = new AutoCompleteStringCollection();
            // Load license server list
            foreach (string licenseServer in licenseServerListManager.GetLicenseServerList())
            {
                licenseServers.Add(licenseServer);
            }
            tbLicensePath.AutoCompleteCustomSource = licenseServers;
            tbLicensePath.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

            // adminUser is fixed here for the whole session; btnAddLicenseFile_Click asks
            // AdminUserCheck again each time instead.
            if (AdminUserCheck.UserRolesEnabled())
            {
                adminUser = true;
            }

            //Check if machine is 32 bit or 64 bit
            Object Hive32 = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion", "ProgramFilesDir (x86)", null);
            // Must come before getEnvironmentAllVariables, chkExstingSrv and getLicenseFile, which
            // read values below base_registry_key_.
            if (Hive32 != null)
            {
                base_registry_key_ = @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\FLEXlm License Manager";
            }

            // -- Summarise high-level versions of core files
            var versionAudit = new string[] { "lmgrd.exe", "slbsls.exe", "BeltaVio.exe" };

            foreach (string fileName in versionAudit)
            {
                // A missing file is logged as not found and the loop moves on; a file without
                // version data logs only its modification time.
                try
                {
                    //version stuff
                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Application.StartupPath + @"\" + fileName);
                    if (versionInfo.ProductVersion != null)
                    {
                        logger_.AppendLogEntry(LogMessageType.INFO, @"The version of " + fileName + " is " + versionInfo.ProductVersion + " The modified date is " + File.GetLastWriteTime(Application.StartupPath + @"\" + fileName));
                    }
                    else
                    {
                        logger_.AppendLogEntry(LogMessageType.INFO, @"Cannot determine the file version of  " + fileName + " The modified date is " + File.GetLastWriteTime(Application.StartupPath + @"\" + fileName));
                    }
                }
                catch (FileNotFoundException)
                {
                    logger_.AppendLogEntry(LogMessageType.ERROR, @"The following file was not found " + fileName);
                }
            }

            // -- Summarise operating system
            try
            {

                // Any failure while building the operating system text is logged, and start-up
                // continues.
                Computer myComputer = new Microsoft.VisualBasic.Devices.Computer();
                String osInfo = "";
                osInfo += myComputer.Info.OSFullName + " ";
                OperatingSystem os = Environment.OSVersion;
                osInfo += os.ServicePack;
                logger_.AppendLogEntry(LogMessageType.INFO, "The following operating system is installed  " + osInfo);
            }
            catch (Exception)
            {
                logger_.AppendLogEntry(LogMessageType.ERROR, "The operating system cannot be deteremind");
            }

            // -- Summarise IP addresses
            logger_.AppendLogEntry(LogMessageType.INFO, "Network cards found on localhost");
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
            string interfacenames = "";
            foreach (NetworkInterface adapter in adapters)
            {
                // Only adapters whose type is Ethernet are logged, one line each with description,
                // physical address and unicast addresses.
                if (adapter.NetworkInterfaceType.ToString() == "Ethernet")
                {
                    interfacenames = interfacenames + adapter.Description + " ";
                    if (interfacenames.Contains("MS TCP Loopback interface"))
                        return;
                    interfacenames = interfacenames + adapter.GetPhysicalAddress().ToString() + " ";  //network card address

                    foreach (UnicastIPAddressInformation ip in adapter.GetIPProperties().UnicastAddresses)
                    {
                        interfacenames = interfacenames + ip.Address + " ";       //ip address
                    }

                    logger_.AppendLogEntry(LogMessageType.INFO, interfacenames);
                    interfacenames = "";
                }
            }
            // -- Create log file if it doesn't already exist
            log_file_name_ = configFileAccess_.getAttribute(ConfigNames.dbg_file_name);
            // The log file is created empty when missing, so lmgrd and the log viewers find an
            // existing file. A failure is shown but does not stop loading.
            try
            {
                if (!File.Exists(log_file_name_))
                {
                    File.CreateText(log_file_name_).Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Unable to create " + log_file_name_ + @": " + ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Disable all actions
            btnApply.Enabled = false;
            // Every action starts disabled; the branches below enable what fits the detected
            // state.
            cbConfigureAsService.Enabled = false;
            btnStartService.Enabled = false;
            btnRemoveLicenseFile.Enabled = false;
            btnRemovePath.Enabled = false;

            // Get all (potential) environment variables
            getEnvironmentAllVariables();

            // Get url connection details
            getEnvironment(); //gets license url

            // Button captions follow file_location_type; configfilechgs sets them the same way
            // after the advanced options change.
            if (configFileAccess_.getAttribute(ConfigNames.file_location_type) == "file")
            {
                btnAddLicenseFile.Text = "Add license file...";
                btnRemoveLicenseFile.Text = "Remove license file...";
            }
            else
            {
                btnAddLicenseFile.Text = "Add license folder...";
                btnRemoveLicenseFile.Text = "Remove license folder...";
            }

            // Determine start-up sequence
            if (chkExstingSrv())
            {
                // Reached only when chkExstingSrv allowed it; on false the form keeps the disabled
                // buttons that it set. Reading Status below throws InvalidOperationException when
                // this tool's service is not installed, which leads to the process checks in the
                // catch.
                bool Service_status_found = false;
                ServiceController service_chk = new ServiceController(service_name_);
                try
                {
                    // Running: use_service is stored as "True" and the form shows the running
                    // state. Without admin rights, Stop and Reread stay disabled as well.
                    if (service_chk.Status == ServiceControllerStatus.Running)
                    {
                        cbConfigureAsService.Enabled = true;
                        configFileAccess_.setAttribute(ConfigNames.use_service, "True");
                        logger_.AppendLogEntry(LogMessageType.INFO, "Fennovik License Server Is running on the machine");
                        btnStartService.Enabled = false;
                        btnStopService.Enabled = true;
                        btnRereadLicenseFile.Enabled = true;
                        btnAddLicenseFile.Enabled = false;
                        btnRemoveLicenseFile.Enabled = false;
                        cbConfigureAsService.Enabled = false;
                        if (!adminUser)
                        {
                            logger_.AppendLogEntry(LogMessageType.INFO, "Service is running and you do not have permission to modify");
                            btnStopService.Enabled = false;
                            btnRereadLicenseFile.Enabled = false;
                        }
                    }
                    else if ((service_chk.Status == ServiceControllerStatus.Stopped))
                    {
                        // Stopped: Start is offered. A non-administrator loses the checkbox, and a
                        // running slbsls process is treated as a server that is already running.
                        cbConfigureAsService.Enabled = true;
                        logger_.AppendLogEntry(LogMessageType.INFO, @"Fennovik License Server Is stopped on the machine");
                        btnStartService.Enabled = true;
                        btnStopService.Enabled = false;
                        btnRereadLicenseFile.Enabled = false;
                        if (!adminUser)
                        {
                            // Check to see if the slbsls.exe process is still running, which
                            // most often occurs when a user is installing a fresh copy of the
                            // license server when the existing server is actually running
                            cbConfigureAsService.Enabled = false;
                            string potentialLegacyProcessName = srhProcess();
                            if (potentialLegacyProcessName != null && potentialLegacyProcessName.Equals(new_vndr_exe_name_, StringComparison.CurrentCultureIgnoreCase))
                            {
                                getLicenseFile();
                                logger_.AppendLogEntry(LogMessageType.INFO, "The following process was detected running on the machine = " + potentialLegacyProcessName);
                                btnStartService.Enabled = false;
                                btnStopService.Enabled = true;
                                btnRereadLicenseFile.Enabled = true;
                                btnAddLicenseFile.Enabled = false;
                                btnRemoveLicenseFile.Enabled = false;
                            }
                        }
                    }

                    // Any installed service leaves the checkbox checked, which makes
                    // getLicenseFile read the License registry value.
                    cbConfigureAsService.Checked = true;
                    Service_status_found = true;
                    getLicenseFile(); //sets listboxes for license entries

                    // Runs after the license list is loaded, so files from $eclrc.bat join it and
                    // entries already listed are skipped.
                    findeclrc();
                    // If no entries in the listbox, delete the service
                    if (lbLicenseFiles.Items.Count == 0)
                    {
                        // An installed service with no usable license files is removed, after a
                        // quiet stop if it is running, and the form falls back to its no-service
                        // state.
                        if (service_chk.Status == ServiceControllerStatus.Running)
                        {
                            StopServiceQuietly();
                        }
                        UnconfigureService();
                        Service_status_found = false;
                        btnStartService.Enabled = false;
                        btnStopService.Enabled = false;
                        btnRereadLicenseFile.Enabled = false;
                        btnAddLicenseFile.Enabled = true;
                        btnRemoveLicenseFile.Enabled = false;
                    }
                }
                catch (InvalidOperationException)
                {
                    //The service service_name_ is not installed on the machine; check whether the license process is already running
                    string process_name = srhProcess();
                    // No service is installed. A running slbsls means a server started as a
                    // process, so the form takes the running state with the checkbox cleared and
                    // use_service stored as "False". Any other daemon name leaves the form as it
                    // is and falls through to the settings check below.
                    if (process_name != null)
                    {
                        if (process_name.Equals(new_vndr_exe_name_, StringComparison.CurrentCultureIgnoreCase))
                        {
                            getLicenseFile(); //sets listboxes for license entries

                            logger_.AppendLogEntry(LogMessageType.INFO, "The following process was detected running on the machine = " + process_name);
                            btnStartService.Enabled = false;
                            btnStopService.Enabled = true;
                            btnRereadLicenseFile.Enabled = true;
                            btnAddLicenseFile.Enabled = false;
                            btnRemoveLicenseFile.Enabled = false;
                            cbConfigureAsService.Checked = false;
                            configFileAccess_.setAttribute(ConfigNames.use_service, "False");
                            Service_status_found = true;
                        }
                    }
                    else
                    {
                        // Nothing is running: the stored list and $eclrc.bat are loaded, and Start
                        // is enabled when any files exist.
                        getLicenseFile(); //sets listboxes for license entries

                        findeclrc();

                        if (lbLicenseFiles.Items.Count > 0)
                        {
                            btnStartService.Enabled = true;


                        }
                        btnStopService.Enabled = false;
                        btnRereadLicenseFile.Enabled = false;

                    }

                }
            

                // If the service and process aren't found, then we need to check the settings
                if (!Service_status_found)
                {
                    // Neither a service nor a running process was adopted, so the stored settings
                    // decide. An administrator with use_service "true", in any case, gets the box
                    // checked and startup_changed_ and license_files_changed_ set, so the next
                    // Apply installs the service and stores the list. Otherwise Apply is enabled
                    // only if loading itself set a change flag, for example when getEnvironment
                    // merged machine entries or findeclrc added a file.
                    string use_service = configFileAccess_.getAttribute(ConfigNames.use_service);
                    if (adminUser && (use_service.ToLower() == "true"))
                    {

                        cbConfigureAsService.Checked = true;
                        cbConfigureAsService.Enabled = true;
                        btnApply.Enabled = true;
                        startup_changed_ = true;
                        license_files_changed_ = true;
                    }
                    else if (adminUser)
                    {

                        cbConfigureAsService.Enabled = true;
                        cbConfigureAsService.Checked = false;
                        if (license_files_changed_ || startup_changed_ || port_changed_ || env_changed_)
                        {
                            btnApply.Enabled = true;
                        }

                    }
                    else
                    {
                        if (license_files_changed_ || startup_changed_ || port_changed_ || env_changed_)
                        {
                            btnApply.Enabled = true;
                        }
                    }
                }


            }//chkextinstall

            // Attached last, so port text set earlier during loading does not set port_changed_.
            tbPortNum.TextChanged += new EventHandler(tbPortNum_TextChanged);

            // configureRadioButtonSelection may force read_all, and recallRadioButtonSelection
            // then restores the saved choice. When that choice differs from the current one, its
            // CheckedChanged handler marks env_changed_ and enables Apply.
            configureRadioButtonSelection();
            recallRadioButtonSelection();
        }

        private void configureRadioButtonSelection()
        {
            // Disable radio buttons if there are no server paths defined, and select the
            // mode to "read all server paths" since it is the only valid choice. To do
            // this, I am setting the enable flags in reverse choice order so the
            // radioButton_read_all is checked.
            if (lbLicensePaths.Items.Count < 2)
            {
                radioButton_read_one.Enabled = false;
                radioButton_read_two.Enabled = false;
                radioButton_read_all.Checked = true;
                return;
            }

            // With two or more entries both buttons are enabled again, and the current choice is
            // kept.
            radioButton_read_one.Enabled = true;
            radioButton_read_two.Enabled = true;
        }

        private void recallRadioButtonSelection()
        {
            // Recall radio button settings if any exist
            string radioButtonChoice = configFileAccess_.getAttribute(ConfigNames.saved_radio_button);
            // Reads the value that btnApply_Click saves: "0" means read all, "1" first only, and
            // any other value second only. It can check a button that
            // configureRadioButtonSelection has just disabled.
            if (radioButtonChoice.Equals("0"))
            {
                radioButton_read_all.Checked = true;
            }
            else if (radioButtonChoice.Equals("1"))
            {
                radioButton_read_one.Checked = true;
            }
            else
            {
                radioButton_read_two.Checked = true;
            }
        }
        #region Configurator Controls

        private void tbPortNum_TextChanged(object sender, EventArgs e)
        {
            // btnApply_Click's own resets of the text fire this as well, which is why it clears
            // port_changed_ after each of them.
            port_changed_ = true;
            btnApply.Enabled = true;
        }

        //checks that all license files use no more than one server host id
        private bool areLicensingFileCompatible(List<string> license_files)
        {
            // Treats license files as compatible when their SERVER lines name at most one distinct
            // third token, collected case-sensitively across all files. "SERVER myhost HOSTA
            // 27000" contributes "HOSTA". A line with fewer than three space-separated parts
            // contributes nothing, and repeated spaces produce empty parts that shift the index.
            // Files without SERVER lines do not count against compatibility, and an empty list is
            // compatible.
            var uniqueFennovikVendorTags = new System.Collections.Generic.HashSet<string>();
            foreach (string license_file in license_files)
            {
                //read line by line
                StreamReader reader = new StreamReader(license_file);
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    // Only lines starting with "SERVER" in upper case are read.
                    if (line.StartsWith("SERVER"))
                    {
                        string[] server_info = line.Split(' ');
                        if (server_info.Length > 2)
                        {
                            uniqueFennovikVendorTags.Add(server_info[2]);
                        }
                    }
                }
                reader.Close();
            }
            return uniqueFennovikVendorTags.Count <= 1;
        }

        // Combines all licenses into a new licensing file.
        private string combineAllLicenseFiles(List<string> license_files)
        {
            // Merges several license files into one new file in the folder of the first and
            // returns its path; a single file is returned untouched. The header lines (SERVER,
            // VENDOR other than VENDOR_STRING, USE_SERVER) come only from the first file. Then
            // every file, the first included, contributes all its other lines in list order. The
            // originals are not changed here, and at least one entry is required because [0] is
            // read first.
            string resulting_license_file_name = license_files[0];
            if (license_files.Count == 1)
            {
                // No need to modify (or move) existing licensing file.
                return resulting_license_file_name;
            }

            string timestamp = DateTime.Now.ToString("yyyy.MM.dd.HH.mm.ss");
            // Swaps the first file's last "\name" or "/name" for
            // "\Combined_Licenses_<yyyy.MM.dd.HH.mm.ss>.lic", so "C:\Lic\a.lic" becomes
            // "C:\Lic\Combined_Licenses_<stamp>.lic". String.Replace changes every occurrence of
            // that part in the path.
            resulting_license_file_name = resulting_license_file_name.Replace(resulting_license_file_name.Substring(resulting_license_file_name.LastIndexOfAny(new[] { '\\', '/' })), "\\Combined_Licenses_" + timestamp + ".lic");
            // Opened for appending, so an existing file with the same name, created within the
            // same second, would be extended rather than replaced.
            var writer = new StreamWriter(resulting_license_file_name, true);

            // Copy first file into new file
            var reader = new StreamReader(license_files[0]);
            while (!reader.EndOfStream)
            {
                //read first file
                string line = reader.ReadLine();

                // && binds before ||, so this keeps lines containing SERVER (USE_SERVER included)
                // or containing VENDOR without VENDOR_STRING.
                if (line.Contains("SERVER") || (line.Contains("VENDOR") && !line.Contains("VENDOR_STRING") || line.Contains("USE_SERVER")))
                {
                    // slbfd becomes slbsls wherever it occurs in that VENDOR line, so the merged
                    // file names the new daemon.
                    if (line.Contains("VENDOR slbfd"))
                    {
                        line = line.Replace(current_vndr_exe_name_, new_vndr_exe_name_);
                    }

                    //write the needed elements of the first file.
                    writer.WriteLine(line);
                }
            }
            reader.Close();

            // Copy the remaining lines of all license files into the combined file
            foreach (string license_file in license_files)
            {
                //read line by line
                reader = new StreamReader(license_file);
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    // Don't duplicate SERVER and VENDOR lines
                    if (!line.Contains("SERVER"))
                    {
                        if (!line.Contains("VENDOR") || line.Contains("VENDOR_STRING"))
                        {
                            if (!line.Contains("USE_SERVER"))
                            {
                                writer.WriteLine(line);
                            }
                        }
                    }
                }
                reader.Close();
            }
            writer.Close();

            return resulting_license_file_name;
        }

        private void resetLicenseFileListBox()
        {
            // btnStartService_Click calls this first; it offers to merge several listed files, or
            // the files in a listed folder, into one combined file before starting. In file mode
            // the list box and listoflicensefiles end up holding only the combined file. The
            // stored list in the registry or the config store is not rewritten here.
            if (lbLicenseFiles.Items.Count > 1)
            {
                var licenseFilesUsedByServer = new List<string>();

                foreach (string license_file in lbLicenseFiles.Items)
                {
                    licenseFilesUsedByServer.Add(license_file);
                }

                // The prompt appears only when areLicensingFileCompatible agrees. The new
                // LicenseFile for the combined file is created without being read or checked.
                if (areLicensingFileCompatible(licenseFilesUsedByServer) && MessageBox.Show("Multiple license files detected. As per best practices multiple license files should be combined into a single license file. Click 'Yes' button to automatically combine all files into one. Before continue make sure that all files are locked to the same host id or dongle. Do you want to combine all license files into a single license file?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    string resulting_licensing_file = combineAllLicenseFiles(licenseFilesUsedByServer);

                    lbLicenseFiles.Items.Clear();
                    lbLicenseFiles.Items.Add(resulting_licensing_file);

                    // Update list of license files
                    listoflicensefiles.Clear();
                    listoflicensefiles.Add(new LicenseFile(resulting_licensing_file, configFileAccess_.getAttribute(ConfigNames.vendor_port_number), userport, logger_));
                }
            }
            //Licensefile location is a directory
            if (lbLicenseFiles.Items.Count == 1 && listoflicensefiles.Count > 1)//only entry should be a directory if not folder mode
            {
                // Folder case: one listed entry with several parsed files behind it. The entry
                // must still exist, since GetAttributes reads it.
                string dir_check = lbLicenseFiles.Items[0].ToString();
                if (File.GetAttributes(dir_check).HasFlag(FileAttributes.Directory))
                {
                    var licenseFilesUsedByServer = new List<string>();
                    string[] files = Directory.GetFiles(dir_check, "*.lic");

                    //build licensefilesusedbyserver list
                    foreach (string licfile in files)
                    {
                        // Each readLicFile call also saves the file and may add it to
                        // listoflicensefiles. A Combined_Licenses_ file from an earlier merge is a
                        // *.lic too, and is merged again.
                        if (readLicFile(licfile, configFileAccess_.getAttribute(ConfigNames.check_hostID)) != null)
                        {
                            licenseFilesUsedByServer.Add(licfile);
                        }
                    }

                    if (areLicensingFileCompatible(licenseFilesUsedByServer) && MessageBox.Show("Multiple license files are detected in the selected folder. As per best practices multiple license files should be combined into a single license file. Click 'Yes' button to automatically combine all files into one. Before continue make sure that all files are locked to the same host id or dongle. Do you want to combine all license files into a single license file?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        licenseFilesUsedByServer.Clear();
                        foreach (string licfile in files)
                        {
                            if (readLicFile(licfile, configFileAccess_.getAttribute(ConfigNames.check_hostID)) != null)
                            {
                                licenseFilesUsedByServer.Add(licfile);
                            }
                            else
                            {
                                // After the user agrees, each file is validated again; failures
                                // are renamed to ".INVALID" and left out of the merge.
                                File.Move(licfile, licfile + ".INVALID");
                            }
                        }


                        string resulting_licensing_file = combineAllLicenseFiles(licenseFilesUsedByServer);

                        // Update list of license files
                        listoflicensefiles.Clear();
                        // The parsed list is rebuilt from the combined file alone, read with the
                        // host id check and the vendor port write.
                        readLicFile(resulting_licensing_file, "True");

                        foreach (string l in licenseFilesUsedByServer)
                        {
                            // The merged originals become ".BAK", so later "*.lic" scans of the
                            // folder find only the combined file and any files that were not
                            // merged.
                            File.Move(l, l + ".BAK");
                        }
                    }
                }// isdirectory
            }
        }

        //adds readable license files to a list
        private void btnAddLicenseFile_Click(object sender, EventArgs e)
        {
            string value = "";

            // File mode: several files at once, each validated with the check_hostID setting and
            // stored as given, without duplicates ignoring case. Folder mode: only one folder.
            // Invalid *.lic files in the chosen folder are renamed to ".INVALID" straight away, and
            // the folder is listed only if at least one file is valid.
            if (configFileAccess_.getAttribute(ConfigNames.file_location_type) == "file")
            {
                // Several files can be chosen at once; a failing file is only logged by
                // readLicFile and skipped.
                OpenFileDialog findfile = new OpenFileDialog();
                findfile.Multiselect = true;
                if (DialogResult.OK == findfile.ShowDialog())
                {
                    foreach (string lic in findfile.FileNames)
                    {

                        value = readLicFile(lic, configFileAccess_.getAttribute(ConfigNames.check_hostID));
                        if (value != null)
                        {
                            if (lbLicenseFiles.FindStringExact(value) == ListBox.NoMatches)
                            {
                                lbLicenseFiles.Items.Add(value);
                                btnStartService.Enabled = true;
                                btnApply.Enabled = true;
                                license_files_changed_ = true;
                                // Asks AdminUserCheck again instead of using adminUser; only then
                                // is the service checkbox offered.
                                if (AdminUserCheck.UserRolesEnabled())
                                {
                                    cbConfigureAsService.Enabled = true;

                                }
                            }
                        }

                    }
                }
            }
            else
            {
                try
                {
                    // A folder is already listed, so the user must gather files there rather than
                    // add a second folder.
                    if (lbLicenseFiles.Items.Count == 1)
                    {
                        MessageBox.Show(@"You cannot add more than one folder, please move all license files to " + lbLicenseFiles.Items[0], this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {

                        FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
                        // OK with no folder chosen gives "" (Mono's dialog for its root): nothing is added.
                        if (DialogResult.OK == folderBrowserDialog1.ShowDialog() && folderBrowserDialog1.SelectedPath != "")
                        {
                            string[] license_files = Directory.GetFiles(folderBrowserDialog1.SelectedPath, "*.lic");
                            if (license_files.Length == 0)
                            {
                                MessageBox.Show("The directory you selected does not have any license files with .lic extensions.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                int counter = 0;
                                foreach (string license_file in license_files)
                                {
                                    value = readLicFile(license_file, configFileAccess_.getAttribute(ConfigNames.check_hostID));
                                    if (value != null)
                                    {
                                        counter++;
                                    }
                                    else
                                    {
                                        logger_.AppendLogEntry(LogMessageType.ERROR, "The following license file contains errors: " + license_file + "  in folder: " + folderBrowserDialog1.SelectedPath);
                                        var fileinfo = new FileInfo(license_file);
                                        // The rename takes the file out of later "*.lic" scans of
                                        // the folder.
                                        fileinfo.MoveTo(license_file + ".INVALID");
                                    }
                                }


                                // Exact, case-sensitive match on the selected path.
                                if (!lbLicenseFiles.Items.Contains(folderBrowserDialog1.SelectedPath) && counter > 0)
                                {
                                    lbLicenseFiles.Items.Add(folderBrowserDialog1.SelectedPath);
                                    btnStartService.Enabled = true;
                                    btnApply.Enabled = true;
                                    license_files_changed_ = true;
                                    if (AdminUserCheck.UserRolesEnabled())
                                    {
                                        cbConfigureAsService.Enabled = true;

                                    }
                                }
                            }
                        }//OK
                    }//One item only
                }
                catch (DirectoryNotFoundException)
                {
                    MessageBox.Show(@"Once you write the name of the file, press ENTER. And then click OK. Please try again!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            configureRadioButtonSelection();
        }

        //remove license url from list when button remove is clicked
        private void btnRemoveLicenseFile_Click(object sender, EventArgs e)
        {
            // Removes the selected entry from lbLicenseFiles and its parsed counterpart, and marks
            // the change for Apply; nothing is stored until then. With no selection SelectedIndex
            // is -1, so indexing throws ArgumentOutOfRangeException and the message below is
            // shown.
            try
            {
                if (listoflicensefiles != null)
                {
                    if (configFileAccess_.getAttribute(ConfigNames.file_location_type) == "folder")
                    {
                        String selectedFolder = lbLicenseFiles.Items[lbLicenseFiles.SelectedIndex].ToString();
                        // Folder mode has one entry, so all parsed files belong to it and are
                        // dropped together.
                        listoflicensefiles.Clear();
                    }
                    else
                    {
                        foreach (var x in listoflicensefiles)
                        {
                            // File names are matched ignoring case, as they are added.
                            if (x.ToString().ToLower() == lbLicenseFiles.Items[lbLicenseFiles.SelectedIndex].ToString().ToLower())
                            {
                                listoflicensefiles.Remove(x);
                                // Leaving the loop right after Remove is required: continuing to
                                // enumerate a modified List throws InvalidOperationException.
                                break;
                            }
                        }
                    }
                }

                lbLicenseFiles.Items.RemoveAt(lbLicenseFiles.SelectedIndex);
                btnRemoveLicenseFile.Enabled = false;
                btnApply.Enabled = true;
                license_files_changed_ = true;

                if (lbLicenseFiles.Items.Count == 0)
                {
                    btnStartService.Enabled = false;
                }

            }
            catch (System.ArgumentOutOfRangeException)
            {
                if (configFileAccess_.getAttribute(ConfigNames.file_location_type) == "file")
                {
                    MessageBox.Show("No license file was selected to remove", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("No license folder was selected to remove", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
        }

        //license file box indexchanged event
        private void lbLicenseFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Here, as elsewhere in this form, btnStopService.Enabled stands for a running server;
            // while one runs, the license list cannot be edited.
            if (btnStopService.Enabled)
            {
                btnRemoveLicenseFile.Enabled = false;
                btnAddLicenseFile.Enabled = false;
            }
            else
            {
                btnAddLicenseFile.Enabled = true;
                btnRemoveLicenseFile.Enabled = true;
            }
        }


        //on start of license server call startup functions
        private void btnStartService_Click(object sender, EventArgs e)
        {
            // Runs the start steps in order: the optional merge of license files, the length
            // check, applying pending changes, updating $eclrc.bat, and then either the service or
            // a plain process. The merge comes first so that the later steps see the list it
            // leaves.
            resetLicenseFileListBox();

            String license_files = "";
            for (int i = 0; i < lbLicenseFiles.Items.Count - 1; i++)
            {
                license_files += lbLicenseFiles.Items[i] + ";";
            }
            if (lbLicenseFiles.Items.Count != 0)
            {
                license_files += lbLicenseFiles.Items[lbLicenseFiles.Items.Count - 1];
            }

            // Prevent the license server from launching in the windows error state, which occurs when there is not enough space to store the license files in the command line
            if ((Application.StartupPath + @"\lmgrd.exe").Length + license_files.Length + log_file_name_.Length >= 265)
            {
                // The check adds the lengths of lmgrd.exe's full path, the joined license list and
                // the log path. A total of 265 or more refuses to start, for example 40 + 200 + 30
                // = 270.
                MessageBox.Show("Error- The Full Path of the license files and debug log specified is too long.\nPlease change the license file and debug log locations or move all license files to the same folder and switch to folder mode by clicking File->Advanced->Use license files or folder and select the folder option.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                logger_.AppendLogEntry(LogMessageType.ERROR, "Status: Failed to start due to long license file path");
                return;
            }

            // Pending license, startup or port changes must be applied first, and Cancel aborts
            // the start. Changes to the server list alone do not trigger the question.
            if (license_files_changed_ || startup_changed_ || port_changed_)
            {
                if (DialogResult.OK == MessageBox.Show("The changes need to be applied immediately.\nDo you want to continue?", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                {
                    btnApply_Click(sender, e);
                }
                else
                {
                    return;
                }
            }

            // Update the ECLIPSE $eclrc.bat file
            if (eclrc_chg_ == true)
            {
                // replace the eclrc file
                bool resulteclch = Repl(LM_LICENSE_FILE, neweclstring, eclpath); //eclrc replace license url with localhost or automatic
                // On failure while a process with the name checked below exists, a modal message
                // repeats until none is left, and the rewrite is tried once more. If no such
                // process exists, eclrc_chg_ stays set and the next start tries again.
                if (resulteclch)
                {
                    eclrc_chg_ = false;
                }
                else
                {
                    //Could not copy $eclrc file
                    Process[] lic_proc = Process.GetProcessesByName("RUNECLIPSE");
                    if (lic_proc.Length != 0)
                    {
                        while (lic_proc.Length != 0)
                        {
                            MessageBox.Show("The ECLIPSE Launcher is still running please close this program\n", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            lic_proc = Process.GetProcessesByName("RUNECLIPSE");
                        }
                        resulteclch = Repl(LM_LICENSE_FILE, neweclstring, eclpath); //eclrc replace license url with localhost or automatic
                        if (resulteclch)
                        {
                            eclrc_chg_ = false;
                        }
                    }//eclipse running
                }
            }//eclrc_chg

            // The service path needs both the checkbox and admin rights; a non-administrator with
            // the box checked starts a plain process instead.
            if (cbConfigureAsService.Checked && adminUser)
            {
                ServiceController service_sta = new ServiceController(service_name_);
                // Check to see if it is installed and running

                try
                {
                    // A service that is already running is left alone, and no worker is started.
                    // Any exception, including one from the access-rule helpers or ServiceChk, is
                    // logged with the service-missing text.
                    if (service_sta.Status != ServiceControllerStatus.Running)
                    {
                        
                        AddAccessRulesForInstallDir();
						AddAccessRulesForLogFile();
						AddAccessRulesForLicenseFiles();
                        StartService();
                    }
                }
                catch (Exception exc)
                {
                    logger_.AppendLogEntry(LogMessageType.ERROR,
                        "Unable to start the license server, because no service was created to start.\n" + exc);
                }

            }
            else   //start process
            {
                StartProcess();
            }

        }//end of start service


        //on stop license server remove params from lmgrd and stop server
        private void btnStopService_Click(object sender, EventArgs e)
        {
            // A pending change of the startup mode is applied instead of stopping, whatever the
            // answer; btnApply_Click itself stops the service quietly when the box was unchecked.
            if (startup_changed_)
            {
                if (DialogResult.OK == MessageBox.Show("The changes need to be applied immediately.\nDo you want to continue?", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                {
                    btnApply_Click(sender, e);
                    return;
                }
                return;
            }

            // The same test as in btnStartService_Click, so the way the server was started decides
            // how it is stopped. StopProcess's result is not used here.
            if (cbConfigureAsService.Checked && adminUser)
            {
                StopService();
            }
            else
            {
                StopProcess();
            }
        }

        //To reread license file using lmutil - might be needed to be used if new options file have been made.
        private void btnRestartService_Click(object sender, EventArgs e)
        {

            // Asks the running server to reread the listed license files with lmutil lmreread -c
            // "<list>" -all. The process is not waited for, so "Reread completed" is logged as
            // soon as lmutil has started. btnApply_Click also calls this when license files
            // changed while a server is running.
            String license_files = "";
            for (int i = 0; i < lbLicenseFiles.Items.Count - 1; i++)
            {
                license_files += lbLicenseFiles.Items[i] + ";";
            }
            if (lbLicenseFiles.Items.Count != 0)
            {
                license_files += lbLicenseFiles.Items[lbLicenseFiles.Items.Count - 1];
            }

            String lmutilCmd = System.Windows.Forms.Application.StartupPath + @"\lmutil";
            String lmutilCmdArgs = "lmreread -c \"" + license_files + "\" -all";
            Process p = new Process
            {
                StartInfo =
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    FileName = lmutilCmd,
                    Arguments = lmutilCmdArgs
                }
            };
            p.Start();
            logger_.AppendLogEntry(LogMessageType.INFO, "Reread completed");
        }

        //opens diagnostics.html
        private void Diagnostics_Click(object sender, EventArgs e)
        {
            // Shows the main log in the diagnostics viewer, modally.
            ShowDiag diagnostics = new ShowDiag(logger_, configFileAccess_, "diagnostics");

            diagnostics.Text = @"Diagnostics";
            diagnostics.ShowDialog();
        }

        //saves service state
        private void cbConfigureAsService_Click(object sender, EventArgs e)
        {
            // Click fires after the checkbox has toggled, so Checked is the new state. The choice
            // is stored at once, but the service is only installed or removed by btnApply_Click,
            // which the two flags set here trigger. The license list is rewritten too, because the
            // checkbox decides whether it lives in the registry or the config store.
            if (cbConfigureAsService.Checked)
            {
                configFileAccess_.setAttribute(ConfigNames.use_service, "True");
            }
            else
            {
                configFileAccess_.setAttribute(ConfigNames.use_service, "False");

                // Unchecking also runs InstallUtil /U, from the framework folder under SystemRoot,
                // on an executable in the tool's folder, and waits for it to finish; its output is
                // redirected and not shown.
                String cmdTool = "";
                String cmdToolArg = "";
                cmdTool = System.Environment.GetEnvironmentVariable("SystemRoot") + @"\Microsoft.NET\Framework\v4.0.30319\InstallUtil.exe";
                cmdToolArg = " /U \"" + System.Windows.Forms.Application.StartupPath + @"\CodeMeterDetection.exe" + "\"";

                Process installUtil = new Process
                {
                    StartInfo =
                    {
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        RedirectStandardOutput = true,
                        FileName = cmdTool,
                        Arguments = cmdToolArg
                    }
                };
                installUtil.Start();
                installUtil.WaitForExit();
            }
            btnApply.Enabled = true;
            startup_changed_ = true;
            license_files_changed_ = true;
        }


        //adds license server located in add linene box to enviroment
        private void btnAddPath_Click(object sender, EventArgs e)
        {
            // Blank text and an exact duplicate are ignored. The entry goes into the remembered
            // history and the autocomplete before the list, and it is trimmed only for the list. A
            // comma-separated federated entry stays one item.
            if (tbLicensePath.Text != "" && !lbLicensePaths.Items.Contains(tbLicensePath.Text))
            {
                licenseServerListManager.Add(tbLicensePath.Text);
                licenseServers.Add(tbLicensePath.Text);

                Cursor.Current = Cursors.WaitCursor;
                lbLicensePaths.Items.Add(tbLicensePath.Text.Trim());
                tbLicensePath.Text = "";
                Cursor.Current = Cursors.Default;
                env_changed_ = true;
                btnApply.Enabled = true;
                // The radio buttons depend on how many entries exist, so they are rechecked after
                // every change to the list.
                configureRadioButtonSelection();
            }
        }

        //removes highlighted line in LMSERVERLIST url
        private void btnRemovePath_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // With nothing selected, SelectedIndex is -1 and RemoveAt throws
                // ArgumentOutOfRangeException, which is reported below.
                lbLicensePaths.Items.RemoveAt(lbLicensePaths.SelectedIndex);
                btnRemovePath.Enabled = false;
                Cursor.Current = Cursors.Default;
                env_changed_ = true;
                btnApply.Enabled = true;
                configureRadioButtonSelection();
            }
            catch (System.ArgumentOutOfRangeException)
            {
                MessageBox.Show("No license server was selected to remove", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }

        //server url list box indexchanged event
        private void lbLicensePaths_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also fires when the selection is cleared; the move handlers ignore index -1.
            btnRemovePath.Enabled = true;
            btnMoveDown.Enabled = true;
            btnMoveUp.Enabled = true;
        }

        //moves server url up the list
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            // Swaps the selected entry with the one above and keeps it selected. Order matters
            // because read_one and read_two use items 0 and 1, and the variable lists servers in
            // this order. Nothing happens at index 0 or with no selection.
            int sel_index = lbLicensePaths.SelectedIndex;
            if (sel_index != 0 && sel_index != -1)
            {
                String temp = lbLicensePaths.SelectedItem.ToString();
                lbLicensePaths.Items[sel_index] = lbLicensePaths.Items[sel_index - 1].ToString();
                lbLicensePaths.Items[sel_index - 1] = temp;
                lbLicensePaths.SetSelected(sel_index - 1, true);
                env_changed_ = true;
                btnApply.Enabled = true;
            }
        }

        //moves server url down the list
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            // Mirror of btnMoveUp_Click; the last entry and an empty selection are ignored.
            int sel_index = lbLicensePaths.SelectedIndex;
            if (sel_index != (lbLicensePaths.Items.Count - 1) && sel_index != -1)
            {
                String temp = lbLicensePaths.SelectedItem.ToString();
                lbLicensePaths.Items[sel_index] = lbLicensePaths.Items[sel_index + 1].ToString();
                lbLicensePaths.Items[sel_index + 1] = temp;
                lbLicensePaths.SetSelected(sel_index + 1, true);
                env_changed_ = true;
                btnApply.Enabled = true;
            }
        }

        //applys changes made and calls all set functions
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Save radio button ticks if any exist
            if (radioButton_read_one.Checked)
            {
                // btnApply_Click applies pending changes in a fixed order: the radio choice, the
                // server list variable, the license list, the port, the vendor port in every
                // license file, and finally the startup mode. The radio choice is stored on every
                // call as "1" here, "2" or "0" below, the codes recallRadioButtonSelection reads
                // back.
                configFileAccess_.setAttribute(ConfigNames.saved_radio_button, "1");
            }
            else if (radioButton_read_two.Checked)
            {
                configFileAccess_.setAttribute(ConfigNames.saved_radio_button, "2");
            }
            else
            {
                configFileAccess_.setAttribute(ConfigNames.saved_radio_button, "0");
            }

            int portNum = 0;

            // setEnvironment also stores the favourites, so edits to the server list survive a
            // restart only after Apply.
            if (env_changed_)
            {
                setEnvironment();
                env_changed_ = false;
            }


            if (license_files_changed_)
            {
                // The list is stored first. An empty list also removes this machine's own server
                // entry for the current port, such as "27001@localhost" and "27001@<host name>",
                // or "@localhost" for the automatic port, and the variable is rewritten without
                // it.
                setLicenseFile();
                license_files_changed_ = false;
                if (lbLicenseFiles.Items.Count == 0)
                {
                    //We have just removed all the license files, so remove automatic and the host from the licensing url list.
                    //This avoids the danger of having a licensing url list with no licenses in it
                    string prefix;
                    if (userport.getPortNum() == "0")
                    {
                        prefix = "@";
                    }
                    else
                    {
                        prefix = userport.getPortNum() + "@";
                    }
                    if (lbLicensePaths.Items.Contains(prefix + "localhost"))
                    {
                        lbLicensePaths.Items.Remove(prefix + "localhost");
                    }
                    if (lbLicensePaths.Items.Contains(prefix + Dns.GetHostName()))
                    {
                        lbLicensePaths.Items.Remove(prefix + Dns.GetHostName());
                    }
                    
                    setEnvironment();
                    btnStartService.Enabled = false;
                    cbConfigureAsService.Enabled = false;

                }
                // While a server runs and the startup mode is not about to change, the new list is
                // pushed to it with a reread.
                if (!startup_changed_ && btnStopService.Enabled)
                {
                    btnRestartService_Click(sender, e);
                }
            }

            //checks port number and applies changes if valid
            if (port_changed_)
            {
                // Trimming rewrites the text, which fires tbPortNum_TextChanged again; every
                // branch below clears port_changed_ afterwards.
                tbPortNum.Text = tbPortNum.Text.Trim();
                if (tbPortNum.Text == @"Automatic")
                {
                    port_changed_ = false;
                }
                else
                {
                    try
                    {
                        portNum = int.Parse(tbPortNum.Text);

                        // Only ports above 1024 are taken: "1025" is accepted, while "1024" and
                        // non-numbers are refused and the box shows the previous port again. An
                        // accepted port is stored through userport, then the list is written and
                        // rebuilt by getLicenseFile.
                        if (portNum > 1024)
                        {
                            userport.setPortNum(portNum);
                            setLicenseFile(); // adds automatic port number or 0 to files
                            lbLicenseFiles.Items.Clear();
                            getLicenseFile(); //puts license urls back in list box
                            port_changed_ = false;
                        }
                        else
                        {
                            MessageBox.Show(@"The Port number needs to be higher than 1024", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            tbPortNum.Text = userport.getPortNum();
                            port_changed_ = false;
                        }

                    }
                    catch (FormatException)
                    {
                        MessageBox.Show(@"The Port number is not a valid number", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        tbPortNum.Text = userport.getPortNum();
                        port_changed_ = false;

                    }
                }
            }
			// update the licensing port number in every license files with the one specified by the user
            foreach (var file in listoflicensefiles)
            {
                // Runs on every Apply, whether or not the port changed, and saves each parsed
                // license file with the configured vendor port.
                file.write_vendor_port(configFileAccess_.getAttribute(ConfigNames.vendor_port_number));
                file.saveChanges();
            }

            //configures and starts services or processes when changes are made
            if (startup_changed_)
            {
                // Checked: the service is installed again with ConfigureService, and when a server
                // is running the list is stored once more. Unchecked: a running server is stopped
                // quietly and the service is removed.
                if (cbConfigureAsService.Checked)
                {
                    ConfigureService();
                    if (btnStopService.Enabled)
                    {
                        setLicenseFile();
                    }
                    else if (lbLicenseFiles.Items.Count > 0)
                    {
                        //this could result in a failed start
                        startup_changed_ = false;
                    }
                }
                else
                {
                    if (btnStopService.Enabled)
                    {
                        StopServiceQuietly();
                    }
                    UnconfigureService();
                }

                //must be after checking button to start service
                startup_changed_ = false;
            }

            //remember changes for next startup
            btnApply.Enabled = false;
        }

        //saves changes and exits application
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Applies only when Apply is enabled, then writes the log file and saves the
            // remembered servers before exiting.
            if (btnApply.Enabled)
            {
                btnApply_Click(sender, e);
            }

            logger_.WriteLogfile();
            licenseServerListManager.Save();
            Application.Exit();
        }

        //exits application not saving changes
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Pending changes are dropped, but the log is written and the remembered server
            // history is saved, as on OK.
            logger_.WriteLogfile();
            licenseServerListManager.Save();
            Application.Exit();
        }

        //Generates lmstat lmdiag log to display to user with url added to environment
        private void btnStatus_Click(object sender, EventArgs e)
        {
            // Builds a status report in its own Logger, stored at diag_file_loc, and shows it.
            // Servers follow the radio choice, keeping only entries containing '@', trimmed and
            // joined with ';': ["27000@a", "C:\x.lic", "@localhost"] under read_all gives
            // "27000@a;@localhost;". lmstat -a runs once on the whole string, then lmdiag -n once
            // per server, skipping the empty part after the last ';'. The first exception ends the
            // report with an lmutil-missing entry.
            Cursor.Current = Cursors.WaitCursor;
            Logger status_diag = new Logger(configFileAccess_.getAttribute(ConfigNames.diag_file_loc), "status");

            String environment = "";

            if (radioButton_read_one.Checked && lbLicensePaths.Items.Count > 0)
            {
                if (lbLicensePaths.Items[0].ToString().Contains(@"@"))
                {
                    environment += lbLicensePaths.Items[0].ToString().Trim() + ";";
                }
            }
            else if (radioButton_read_two.Checked && lbLicensePaths.Items.Count > 1)
            {
                if (lbLicensePaths.Items[1].ToString().Contains(@"@"))
                {
                    environment += lbLicensePaths.Items[1].ToString().Trim() + ";";
                }
            }
            else
            {
                for (int a = 0; a < lbLicensePaths.Items.Count; a++)
                {
                    if (lbLicensePaths.Items[a].ToString().Contains(@"@"))
                    {
                        environment += lbLicensePaths.Items[a].ToString().Trim() + ";";
                    }
                }
            }
            //Report status, i.e. all the licenses checked out when the tool last started a license server, to the user.
            Process lmutil_stat = new Process();
            lmutil_stat.StartInfo.UseShellExecute = false;
            lmutil_stat.StartInfo.CreateNoWindow = true;
            lmutil_stat.StartInfo.RedirectStandardOutput = true;
            string lmstatresult = "";

            try
            {
                lmutil_stat.StartInfo.FileName = System.Windows.Forms.Application.StartupPath + @"\lmutil";
                lmutil_stat.StartInfo.Arguments = "lmstat -a -c \"" + environment.Replace("\"", "") + "\"";
                lmutil_stat.Start();
                // Output is read to the end before WaitForExit, as in chklmgrd.
                lmstatresult = lmutil_stat.StandardOutput.ReadToEnd();
                lmutil_stat.WaitForExit();

                String[] statelements = lmstatresult.Split('\n');
                foreach (String iline in statelements)
                {
                    status_diag.AppendLogEntry(LogMessageType.INFO, iline.Trim());

                }

                //Report diagnostics, for all the license servers defined.
                foreach (var server in environment.Split(';'))
                {
                    if (server == "") continue;
                    lmutil_stat.StartInfo.FileName = System.Windows.Forms.Application.StartupPath + @"\lmutil";
                    lmutil_stat.StartInfo.Arguments = "lmdiag -n -c \"" + server.Replace("\"", "") + "\"";
                    lmutil_stat.Start();
                    lmstatresult = lmutil_stat.StandardOutput.ReadToEnd();
                    lmutil_stat.WaitForExit();

                    String[] diagelements = lmstatresult.Split('\n');
                    foreach (String diagline in diagelements)
                    {
                        status_diag.AppendLogEntry(LogMessageType.INFO, diagline.Trim());

                    }
                }
            }
            catch (Exception)
            {
                status_diag.AppendLogEntry(LogMessageType.ERROR, "lmutil is missing from the following directory " + Application.StartupPath);
                Cursor.Current = Cursors.Default;
            }

            Cursor.Current = Cursors.Default;
            ShowDiag status = new ShowDiag(status_diag, configFileAccess_, "status");
            status.Text = @"Status";
            status.ShowDialog();
        }


        //opens advanced options
        private void advancedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Pending changes are applied first, and Cancel leaves the dialog unopened. The dialog
            // receives the config store, this form, whether Add is enabled, and the parsed license
            // list.
            if (btnApply.Enabled)
            {
                if (MessageBox.Show("You have unsaved changes. Click OK to save changes.", "Confirm unsaved changes", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    return;

                btnApply_Click(sender, e);
            }

            AdvancedOptions advancedOptions = new AdvancedOptions(configFileAccess_, this, btnAddLicenseFile.Enabled, listoflicensefiles);
            // Applied after the dialog has closed: while it is open, Mono reports this form's
            // controls as disabled, and configfilechgs reads btnAddLicenseFile.Enabled.
            if (advancedOptions.ShowDialog() == DialogResult.OK)
            {
                configfilechgs();
            }
        }

        //opens manage flex services window
        private void manageFlexServicesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modally; nothing in this form is refreshed afterwards.
            ManageFlex manageFlex = new ManageFlex();
            manageFlex.ShowDialog();
        }


        //opens about window
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 about = new AboutBox1();
            about.ShowDialog();
        }

        private bool MachineIsConnectedToDomain(string domainName)
        {
            try
            {
                // A user signed in with a local account has the machine name as domain name, which
                // counts as not joined. Otherwise the domain is looked up and its name tested with
                // a case-sensitive substring match. Any error is logged and gives false.
                if (Environment.UserDomainName == Environment.MachineName)
                {
                    return false;
                }
                else
                {
                    return Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, Environment.UserDomainName)).Name.Contains(domainName);
                }
            }
            catch (Exception exc)
            {
                logger_.AppendLogEntry(LogMessageType.ERROR, @"Error identifying if machine is connected to domain: " + domainName);
                logger_.AppendLogEntry(LogMessageType.ERROR, "Exception Type:    " + exc.GetType());
                logger_.AppendLogEntry(LogMessageType.ERROR, "Exception Message: " + exc.Message);
                return false;
            }
        }

        private void onlineHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string resourceUrl;

            // Opens one of two support addresses depending on domain membership. Process.Start
            // with an address goes through the shell's default handler, and a failure is logged.
            if (MachineIsConnectedToDomain("corp.example"))
            {
                resourceUrl = @"http://intranet-support.example/index.cfm?event=content.preview&contentid=4334189";
            }
            else
            {
                resourceUrl = @"http://support.example/";
            }
            try
            {
                System.Diagnostics.Process.Start(resourceUrl);
            }
            catch (Exception exc)
            {
                logger_.AppendLogEntry(LogMessageType.ERROR, @"Error launching web browser with URL " + resourceUrl);
                logger_.AppendLogEntry(LogMessageType.ERROR, "Exception Type:    " + exc.GetType());
                logger_.AppendLogEntry(LogMessageType.ERROR, "Exception Message: " + exc.Message);
            }
        }

        private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the user guide PDF from the tool's folder through its file association. A
                // Win32Exception, raised for example when no program handles the file, is logged.
                System.Diagnostics.Process.Start(Application.StartupPath + "\\FennovikLicensingUserGuide.pdf");
            }
            catch (System.ComponentModel.Win32Exception)
            {
                logger_.AppendLogEntry(LogMessageType.ERROR, @"Error loading help file.");
            }
        }
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Behaves like OK: applies if changes are pending, writes the log, saves the server
            // history and exits.
            if (btnApply.Enabled)
            {
                btnApply_Click(sender, e);
            }

            logger_.WriteLogfile();
            licenseServerListManager.Save();
            Application.Exit();
        }

        #endregion

        #region Background Worker

        private void bgwStartServer_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread after a start request, and passes e.Argument ("service" or
            // "process") through to the result. It waits 5 seconds, asks chklmgrd, and on null
            // retries up to 6 more times one second apart, returning as soon as a non-null answer
            // arrives; a "false" from a failed lmutil launch therefore ends the retries at once.
            // Progress goes 0, 10, 20 and then +10 per failed retry, reaching 80 when all of them
            // fail.
            BackgroundWorker worker = sender as BackgroundWorker;
            int percent = 0;
            worker.ReportProgress(percent);

            BgwReturnClass retValue = new BgwReturnClass();
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            System.Threading.Thread.Sleep(5000);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            string value = chklmgrd();

            percent += 10;
            worker.ReportProgress(percent);

            if (value == null)//retry
            {

                percent += 10;
                worker.ReportProgress(percent);

                for (int i = 0; i < 6; i++)
                {
                    value = chklmgrd();
                    if (value != null)
                    {
                        retValue.lmgrdRunning = value;
                        retValue.serverType = e.Argument as string;
                        e.Result = retValue;
                        return;
                    }
                    percent += 10;
                    worker.ReportProgress(percent);
                    System.Threading.Thread.Sleep(1000);
                }
            }

            retValue.lmgrdRunning = value;
            retValue.serverType = e.Argument as string;
            e.Result = retValue;
        }

        private void bgwStartServer_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread and only logs the percentage.
            logger_.AppendLogEntry(LogMessageType.INFO, "    " + e.ProgressPercentage + "% complete...");
        }

        private void bgwStartServer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled run changes nothing. Otherwise a null answer counts as "false". "true"
            // switches the form to its running state, and any other answer stops what was started,
            // according to the server type, and offers the diagnostics viewer.
            if (!e.Cancelled)
            {
                BgwReturnClass retValue = e.Result as BgwReturnClass;
                string value = retValue.lmgrdRunning;
                string servertype = retValue.serverType;

                if (value == null)
                {
                    value = "false";
                }

                if (value == "true")
                {
                    btnStopService.Enabled = true;
                    btnRereadLicenseFile.Enabled = true;
                    btnAddLicenseFile.Enabled = false;
                    btnRemoveLicenseFile.Enabled = false;
                    cbConfigureAsService.Enabled = false;
                    logger_.AppendLogEntry(LogMessageType.INFO, servertype + " started");
                }
                else
                {
                    if (servertype == "process")
                    {
                        StopProcess();
                    }
                    else
                    {
                        StopServiceQuietly();
                    }

                    logger_.AppendLogEntry(LogMessageType.ERROR, servertype + @" failed to start. Please click on ""Open license log..."" to see more details");
                    btnStartService.Enabled = true;

                    if (DialogResult.Yes == MessageBox.Show("This " + servertype + " could not start. For further details as to why the " + servertype + " failed to start, please check the following file: " + log_file_name_ + "\nWould you like to view this file?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        ShowDiag diagnostics = new ShowDiag(logger_, configFileAccess_, "diagnostics");

                        diagnostics.ShowDialog();

                    }
                }

                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        void UpdateMessageWindow(object sender, LoggerEventArgs e)
        {
            // Runs for each appended log entry and appends the entry's window text without adding
            // a line break.
            txtMessageWindow.AppendText(e.LogEntry.LogWindowMessage);
        }

        private void lbLicenseFiles_DragDrop(object sender, DragEventArgs e)
        {
            e.Data.ToString();
        }

        #region Form Control Tooltips
        private void InitialiseMainFormTooltips()
        {
            // One ToolTip serves every control, with delays in milliseconds: shown after 1000,
            // hidden after 5000, 500 when moving between controls, and only while the form is
            // active.
            var tooltip = new ToolTip();
            tooltip.AutoPopDelay = 5000;
            tooltip.InitialDelay = 1000;
            tooltip.ReshowDelay = 500;
            tooltip.ShowAlways = false;

            tooltip.SetToolTip(btnAddLicenseFile, "Add a new license file or folder. " + Environment.NewLine + "You can only add or remove licenses when the server" + Environment.NewLine + "is not running.");
            tooltip.SetToolTip(btnAddPath, "Add a new location from the entry " + Environment.NewLine + "box into the server list.");
            tooltip.SetToolTip(btnApply, "Apply any changes that have been made.");
            tooltip.SetToolTip(btnDiagnostics, "Open the diagnostics log. It can be " + Environment.NewLine + "helpful for troubleshooting.");
            tooltip.SetToolTip(btnMoveDown, "Move the selected license server down the list.");
            tooltip.SetToolTip(btnMoveUp, "Move the selected license server up the list.");
            tooltip.SetToolTip(btnRemoveLicenseFile, "Remove the highlighted license file " + Environment.NewLine + "or folder. You can only add or remove licenses when the " + Environment.NewLine + "server is not running.");
            tooltip.SetToolTip(btnRemovePath, "Remove the currently selected line " + Environment.NewLine + "from the list of locations.");
            tooltip.SetToolTip(btnRereadLicenseFile, "Reread the license file.");
            tooltip.SetToolTip(btnStartService, "Start the local license server");
            tooltip.SetToolTip(btnStatus, "See status of currently selected " + Environment.NewLine + "license servers.");
            tooltip.SetToolTip(btnStopService, "Stop the local license server.");
            tooltip.SetToolTip(cbConfigureAsService, "If this box is ticked the license server will be started " + Environment.NewLine + "when the computer starts up.  Permission to install a " + Environment.NewLine + "service is required.");
            tooltip.SetToolTip(lbLicenseFiles, "This box shows all the license files (or License folders) " + Environment.NewLine + "currently configured.");
            tooltip.SetToolTip(lbLicensePaths, "This box shows the set of license servers added" + Environment.NewLine + "using this tool.");
            tooltip.SetToolTip(radioButton_read_all, "This button enables all the servers in the list above.");
            tooltip.SetToolTip(radioButton_read_one, "This button enables just the first line.");
            tooltip.SetToolTip(radioButton_read_two, "This button enables just the second line.");
            tooltip.SetToolTip(tbLicensePath, "To enter a new remote server enter the details in this box, " + Environment.NewLine + "e.g. port@servername or 1234@licenseserver.com then press " + Environment.NewLine + @"'Add license server'. For federated license servers, " + Environment.NewLine + @"separate the license servers by commas," + Environment.NewLine + "e.g. port1@srv1, port2@srv2, port3@srv3.");
            tooltip.SetToolTip(tbPortNum, "This box is used to set the port number that the local license" + Environment.NewLine + "server runs on. Leave blank to use a default.");
            tooltip.SetToolTip(txtMessageWindow, "This window shows log messages emitted by the license " + Environment.NewLine + "tool during use.");

            var toolTipStringHostedServer = @"Use this section to manage licenses stored on this " + Environment.NewLine +
                                            "computer and set up a local license server. " + Environment.NewLine +
                                            "The license server can be started automatically with " + Environment.NewLine +
                                            "Windows (recommended) or manually by running this " + Environment.NewLine +
                                            "utility and clicking start. Once the server is " + Environment.NewLine +
                                            "started, you can close this utility. The server " + Environment.NewLine +
                                            "will keep running. ";

            tooltip.SetToolTip(licenseServerConfigurationQuestionMark,
                toolTipStringHostedServer);



            var toolTipStringClient = @"Use this section to enable access to license servers. " + Environment.NewLine +
                                      "The local license server is added automatically if " + Environment.NewLine +
                                      "there are local license files, and is removed " + Environment.NewLine +
                                      "automatically if you remove all local license files. ";


            tooltip.SetToolTip(licenseServerAccessQuestionMark, toolTipStringClient);
        }


        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Controls built by InitializeComponent. The code above toggles their Enabled state as the
        /// server state changes, and treats btnStopService.Enabled as meaning that a server is
        /// running.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbServiceControl;
        private System.Windows.Forms.GroupBox gbEnvironmentControl;
        private System.Windows.Forms.Button btnStopService;
        private System.Windows.Forms.Button btnRereadLicenseFile;
        private System.Windows.Forms.Button btnStartService;
        private System.Windows.Forms.Button btnRemovePath;
        private System.Windows.Forms.Button btnAddPath;
        private System.Windows.Forms.CheckBox cbConfigureAsService;
        private System.Windows.Forms.TextBox tbLicensePath;
        private System.Windows.Forms.ListBox lbLicensePaths;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox licenseServerConfigurationQuestionMark;
        private System.Windows.Forms.Button btnDiagnostics;
        private System.Windows.Forms.PictureBox licenseServerAccessQuestionMark;
        private System.Windows.Forms.TextBox tbPortNum;
        private System.Windows.Forms.Label lbPortNum;
        private System.Windows.Forms.ListBox lbLicenseFiles;
        private System.Windows.Forms.Button btnRemoveLicenseFile;
        private System.Windows.Forms.Button btnAddLicenseFile;
        private System.Windows.Forms.Button btnStatus;
        private System.ComponentModel.BackgroundWorker bgwStartServer;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem advancedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manageFlexServicesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem onlineHelpToolStripMenuItem;
        private System.Windows.Forms.RadioButton radioButton_read_all;
        private System.Windows.Forms.RadioButton radioButton_read_one;
        private System.Windows.Forms.RadioButton radioButton_read_two;
        private System.Windows.Forms.ToolStripMenuItem machineInformationToolStripMenuItem;
        private System.Windows.Forms.TextBox txtMessageWindow;
        private System.Windows.Forms.Label lblMessageWindow;

        /// <summary>
        /// Disposes the designer container when disposing, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. Reread is wired to btnRestartService_Click, Apply
        /// starts disabled, read_all starts checked, and bgwStartServer reports progress.
        /// tbPortNum's TextChanged is left for ConfigureServer_Load to attach.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureServer));
            this.gbServiceControl = new System.Windows.Forms.GroupBox();
            this.btnRemoveLicenseFile = new System.Windows.Forms.Button();
            this.lbLicenseFiles = new System.Windows.Forms.ListBox();
            this.tbPortNum = new System.Windows.Forms.TextBox();
            this.lbPortNum = new System.Windows.Forms.Label();
            this.licenseServerConfigurationQuestionMark = new System.Windows.Forms.PictureBox();
            this.btnAddLicenseFile = new System.Windows.Forms.Button();
            this.cbConfigureAsService = new System.Windows.Forms.CheckBox();
            this.btnStopService = new System.Windows.Forms.Button();
            this.btnRereadLicenseFile = new System.Windows.Forms.Button();
            this.btnStartService = new System.Windows.Forms.Button();
            this.btnDiagnostics = new System.Windows.Forms.Button();
            this.gbEnvironmentControl = new System.Windows.Forms.GroupBox();
            this.radioButton_read_two = new System.Windows.Forms.RadioButton();
            this.radioButton_read_one = new System.Windows.Forms.RadioButton();
            this.radioButton_read_all = new System.Windows.Forms.RadioButton();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.licenseServerAccessQuestionMark = new System.Windows.Forms.PictureBox();
            this.tbLicensePath = new System.Windows.Forms.TextBox();
            this.lbLicensePaths = new System.Windows.Forms.ListBox();
            this.btnRemovePath = new System.Windows.Forms.Button();
            this.btnAddPath = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblMessageWindow = new System.Windows.Forms.Label();
            this.btnStatus = new System.Windows.Forms.Button();
            this.txtMessageWindow = new System.Windows.Forms.TextBox();
            this.bgwStartServer = new System.ComponentModel.BackgroundWorker();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advancedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manageFlexServicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.machineInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gbServiceControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.licenseServerConfigurationQuestionMark)).BeginInit();
            this.gbEnvironmentControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.licenseServerAccessQuestionMark)).BeginInit();
            this.panel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbServiceControl
            // 
            this.gbServiceControl.Controls.Add(this.btnRemoveLicenseFile);
            this.gbServiceControl.Controls.Add(this.lbLicenseFiles);
            this.gbServiceControl.Controls.Add(this.tbPortNum);
            this.gbServiceControl.Controls.Add(this.lbPortNum);
            this.gbServiceControl.Controls.Add(this.licenseServerConfigurationQuestionMark);
            this.gbServiceControl.Controls.Add(this.btnAddLicenseFile);
            this.gbServiceControl.Controls.Add(this.cbConfigureAsService);
            this.gbServiceControl.Controls.Add(this.btnStopService);
            this.gbServiceControl.Controls.Add(this.btnRereadLicenseFile);
            this.gbServiceControl.Controls.Add(this.btnStartService);
            this.gbServiceControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbServiceControl.Location = new System.Drawing.Point(5, 29);
            this.gbServiceControl.Name = "gbServiceControl";
            this.gbServiceControl.Size = new System.Drawing.Size(448, 168);
            this.gbServiceControl.TabIndex = 0;
            this.gbServiceControl.TabStop = false;
            this.gbServiceControl.Text = "Local License Server";
            // 
            // btnRemoveLicenseFile
            // 
            this.btnRemoveLicenseFile.Location = new System.Drawing.Point(298, 66);
            this.btnRemoveLicenseFile.Name = "btnRemoveLicenseFile";
            this.btnRemoveLicenseFile.Size = new System.Drawing.Size(92, 36);
            this.btnRemoveLicenseFile.TabIndex = 2;
            this.btnRemoveLicenseFile.Text = "Remove license file";
            this.btnRemoveLicenseFile.UseVisualStyleBackColor = true;
            this.btnRemoveLicenseFile.Click += new System.EventHandler(this.btnRemoveLicenseFile_Click);
            // 
            // lbLicenseFiles
            // 
            this.lbLicenseFiles.AllowDrop = true;
            this.lbLicenseFiles.FormattingEnabled = true;
            this.lbLicenseFiles.HorizontalScrollbar = true;
            this.lbLicenseFiles.Location = new System.Drawing.Point(6, 20);
            this.lbLicenseFiles.Name = "lbLicenseFiles";
            this.lbLicenseFiles.Size = new System.Drawing.Size(279, 82);
            this.lbLicenseFiles.TabIndex = 0;
            this.lbLicenseFiles.SelectedIndexChanged += new System.EventHandler(this.lbLicenseFiles_SelectedIndexChanged);
            // 
            // tbPortNum
            // 
            this.tbPortNum.Location = new System.Drawing.Point(323, 108);
            this.tbPortNum.Name = "tbPortNum";
            this.tbPortNum.Size = new System.Drawing.Size(67, 20);
            this.tbPortNum.TabIndex = 3;
            // 
            // lbPortNum
            // 
            this.lbPortNum.AutoSize = true;
            this.lbPortNum.Location = new System.Drawing.Point(247, 112);
            this.lbPortNum.Name = "lbPortNum";
            this.lbPortNum.Size = new System.Drawing.Size(67, 13);
            this.lbPortNum.TabIndex = 8;
            this.lbPortNum.Text = "Port number:";
            // 
            // licenseServerConfigurationQuestionMark
            // 
            this.licenseServerConfigurationQuestionMark.ErrorImage = global::Configure_Fennovik_License_Server.Properties.Resources.IDB_DIALOG_QUESTION;
            this.licenseServerConfigurationQuestionMark.Image = ((System.Drawing.Image)(resources.GetObject("licenseServerConfigurationQuestionMark.Image")));
            this.licenseServerConfigurationQuestionMark.InitialImage = global::Configure_Fennovik_License_Server.Properties.Resources.IDB_DIALOG_QUESTION;
            this.licenseServerConfigurationQuestionMark.Location = new System.Drawing.Point(404, 24);
            this.licenseServerConfigurationQuestionMark.Name = "licenseServerConfigurationQuestionMark";
            this.licenseServerConfigurationQuestionMark.Size = new System.Drawing.Size(32, 37);
            this.licenseServerConfigurationQuestionMark.TabIndex = 7;
            this.licenseServerConfigurationQuestionMark.TabStop = false;
            // 
            // btnAddLicenseFile
            // 
            this.btnAddLicenseFile.Location = new System.Drawing.Point(298, 24);
            this.btnAddLicenseFile.Name = "btnAddLicenseFile";
            this.btnAddLicenseFile.Size = new System.Drawing.Size(92, 36);
            this.btnAddLicenseFile.TabIndex = 1;
            this.btnAddLicenseFile.Text = "Add license file";
            this.btnAddLicenseFile.UseVisualStyleBackColor = true;
            this.btnAddLicenseFile.Click += new System.EventHandler(this.btnAddLicenseFile_Click);
            // 
            // cbConfigureAsService
            // 
            this.cbConfigureAsService.AutoSize = true;
            this.cbConfigureAsService.Location = new System.Drawing.Point(9, 110);
            this.cbConfigureAsService.Name = "cbConfigureAsService";
            this.cbConfigureAsService.Size = new System.Drawing.Size(181, 17);
            this.cbConfigureAsService.TabIndex = 3;
            this.cbConfigureAsService.Text = "Start automatically with Windows";
            this.cbConfigureAsService.UseVisualStyleBackColor = true;
            this.cbConfigureAsService.Click += new System.EventHandler(this.cbConfigureAsService_Click);
            // 
            // btnStopService
            // 
            this.btnStopService.Location = new System.Drawing.Point(280, 139);
            this.btnStopService.Name = "btnStopService";
            this.btnStopService.Size = new System.Drawing.Size(75, 23);
            this.btnStopService.TabIndex = 5;
            this.btnStopService.Text = "Stop";
            this.btnStopService.UseVisualStyleBackColor = true;
            this.btnStopService.Click += new System.EventHandler(this.btnStopService_Click);
            // 
            // btnRereadLicenseFile
            // 
            this.btnRereadLicenseFile.Location = new System.Drawing.Point(361, 139);
            this.btnRereadLicenseFile.Name = "btnRereadLicenseFile";
            this.btnRereadLicenseFile.Size = new System.Drawing.Size(75, 23);
            this.btnRereadLicenseFile.TabIndex = 6;
            this.btnRereadLicenseFile.Text = "Reread";
            this.btnRereadLicenseFile.UseVisualStyleBackColor = true;
            this.btnRereadLicenseFile.Click += new System.EventHandler(this.btnRestartService_Click);
            // 
            // btnStartService
            // 
            this.btnStartService.Location = new System.Drawing.Point(199, 139);
            this.btnStartService.Name = "btnStartService";
            this.btnStartService.Size = new System.Drawing.Size(75, 23);
            this.btnStartService.TabIndex = 4;
            this.btnStartService.Text = "Start";
            this.btnStartService.UseVisualStyleBackColor = true;
            this.btnStartService.Click += new System.EventHandler(this.btnStartService_Click);
            // 
            // btnDiagnostics
            // 
            this.btnDiagnostics.Location = new System.Drawing.Point(6, 347);
            this.btnDiagnostics.Name = "btnDiagnostics";
            this.btnDiagnostics.Size = new System.Drawing.Size(84, 23);
            this.btnDiagnostics.TabIndex = 16;
            this.btnDiagnostics.Text = "Diagnostics...";
            this.btnDiagnostics.UseVisualStyleBackColor = true;
            this.btnDiagnostics.Click += new System.EventHandler(this.Diagnostics_Click);
            // 
            // gbEnvironmentControl
            // 
            this.gbEnvironmentControl.Controls.Add(this.radioButton_read_two);
            this.gbEnvironmentControl.Controls.Add(this.radioButton_read_one);
            this.gbEnvironmentControl.Controls.Add(this.radioButton_read_all);
            this.gbEnvironmentControl.Controls.Add(this.btnMoveDown);
            this.gbEnvironmentControl.Controls.Add(this.btnMoveUp);
            this.gbEnvironmentControl.Controls.Add(this.licenseServerAccessQuestionMark);
            this.gbEnvironmentControl.Controls.Add(this.tbLicensePath);
            this.gbEnvironmentControl.Controls.Add(this.lbLicensePaths);
            this.gbEnvironmentControl.Controls.Add(this.btnRemovePath);
            this.gbEnvironmentControl.Controls.Add(this.btnAddPath);
            this.gbEnvironmentControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbEnvironmentControl.Location = new System.Drawing.Point(0, 2);
            this.gbEnvironmentControl.Name = "gbEnvironmentControl";
            this.gbEnvironmentControl.Size = new System.Drawing.Size(448, 186);
            this.gbEnvironmentControl.TabIndex = 1;
            this.gbEnvironmentControl.TabStop = false;
            this.gbEnvironmentControl.Text = "Remote License Servers";
            // 
            // radioButton_read_two
            // 
            this.radioButton_read_two.AutoSize = true;
            this.radioButton_read_two.BackColor = System.Drawing.SystemColors.Control;
            this.radioButton_read_two.Location = new System.Drawing.Point(9, 166);
            this.radioButton_read_two.Name = "radioButton_read_two";
            this.radioButton_read_two.Size = new System.Drawing.Size(164, 17);
            this.radioButton_read_two.TabIndex = 15;
            this.radioButton_read_two.Text = "Only read second server path";
            this.radioButton_read_two.UseVisualStyleBackColor = false;
            this.radioButton_read_two.CheckedChanged += new System.EventHandler(this.radioButton_read_two_CheckedChanged);
            // 
            // radioButton_read_one
            // 
            this.radioButton_read_one.AutoSize = true;
            this.radioButton_read_one.Location = new System.Drawing.Point(9, 143);
            this.radioButton_read_one.Name = "radioButton_read_one";
            this.radioButton_read_one.Size = new System.Drawing.Size(145, 17);
            this.radioButton_read_one.TabIndex = 14;
            this.radioButton_read_one.Text = "Only read first server path";
            this.radioButton_read_one.UseVisualStyleBackColor = true;
            this.radioButton_read_one.CheckedChanged += new System.EventHandler(this.radioButton_read_one_CheckedChanged);
            // 
            // radioButton_read_all
            // 
            this.radioButton_read_all.AutoSize = true;
            this.radioButton_read_all.Checked = true;
            this.radioButton_read_all.Location = new System.Drawing.Point(9, 120);
            this.radioButton_read_all.Name = "radioButton_read_all";
            this.radioButton_read_all.Size = new System.Drawing.Size(125, 17);
            this.radioButton_read_all.TabIndex = 13;
            this.radioButton_read_all.TabStop = true;
            this.radioButton_read_all.Text = "Read all server paths";
            this.radioButton_read_all.UseVisualStyleBackColor = true;
            this.radioButton_read_all.CheckedChanged += new System.EventHandler(this.radioButton_read_all_CheckedChanged);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Enabled = false;
            this.btnMoveDown.Image = global::Configure_Fennovik_License_Server.Properties.Resources.IDB_ARROW_BLUE_MED_DOWN;
            this.btnMoveDown.Location = new System.Drawing.Point(261, 85);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(23, 25);
            this.btnMoveDown.TabIndex = 10;
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Enabled = false;
            this.btnMoveUp.Image = global::Configure_Fennovik_License_Server.Properties.Resources.IDB_ARROW_BLUE_MED_UP;
            this.btnMoveUp.Location = new System.Drawing.Point(261, 54);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(23, 25);
            this.btnMoveUp.TabIndex = 9;
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // licenseServerAccessQuestionMark
            // 
            this.licenseServerAccessQuestionMark.ErrorImage = global::Configure_Fennovik_License_Server.Properties.Resources.IDB_DIALOG_QUESTION;
            this.licenseServerAccessQuestionMark.Image = ((System.Drawing.Image)(resources.GetObject("licenseServerAccessQuestionMark.Image")));
            this.licenseServerAccessQuestionMark.InitialImage = global::Configure_Fennovik_License_Server.Properties.Resources.IDB_DIALOG_QUESTION;
            this.licenseServerAccessQuestionMark.Location = new System.Drawing.Point(400, 35);
            this.licenseServerAccessQuestionMark.Name = "licenseServerAccessQuestionMark";
            this.licenseServerAccessQuestionMark.Size = new System.Drawing.Size(36, 37);
            this.licenseServerAccessQuestionMark.TabIndex = 8;
            this.licenseServerAccessQuestionMark.TabStop = false;
            // 
            // tbLicensePath
            // 
            this.tbLicensePath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.tbLicensePath.Location = new System.Drawing.Point(6, 19);
            this.tbLicensePath.Name = "tbLicensePath";
            this.tbLicensePath.Size = new System.Drawing.Size(279, 20);
            this.tbLicensePath.TabIndex = 7;
            // 
            // lbLicensePaths
            // 
            this.lbLicensePaths.FormattingEnabled = true;
            this.lbLicensePaths.HorizontalScrollbar = true;
            this.lbLicensePaths.Location = new System.Drawing.Point(6, 45);
            this.lbLicensePaths.Name = "lbLicensePaths";
            this.lbLicensePaths.Size = new System.Drawing.Size(246, 69);
            this.lbLicensePaths.TabIndex = 8;
            this.lbLicensePaths.SelectedIndexChanged += new System.EventHandler(this.lbLicensePaths_SelectedIndexChanged);
            // 
            // btnRemovePath
            // 
            this.btnRemovePath.Location = new System.Drawing.Point(297, 78);
            this.btnRemovePath.Name = "btnRemovePath";
            this.btnRemovePath.Size = new System.Drawing.Size(92, 36);
            this.btnRemovePath.TabIndex = 12;
            this.btnRemovePath.Text = "Remove license server";
            this.btnRemovePath.UseVisualStyleBackColor = true;
            this.btnRemovePath.Click += new System.EventHandler(this.btnRemovePath_Click);
            // 
            // btnAddPath
            // 
            this.btnAddPath.Location = new System.Drawing.Point(297, 36);
            this.btnAddPath.Name = "btnAddPath";
            this.btnAddPath.Size = new System.Drawing.Size(92, 36);
            this.btnAddPath.TabIndex = 11;
            this.btnAddPath.Text = "Add license server";
            this.btnAddPath.UseVisualStyleBackColor = true;
            this.btnAddPath.Click += new System.EventHandler(this.btnAddPath_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(290, 347);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(209, 347);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 18;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnApply
            // 
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(371, 347);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 20;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblMessageWindow);
            this.panel1.Controls.Add(this.btnStatus);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnApply);
            this.panel1.Controls.Add(this.gbEnvironmentControl);
            this.panel1.Controls.Add(this.btnDiagnostics);
            this.panel1.Controls.Add(this.txtMessageWindow);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(5, 203);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.panel1.Size = new System.Drawing.Size(448, 376);
            this.panel1.TabIndex = 5;
            // 
            // lblMessageWindow
            // 
            this.lblMessageWindow.AutoSize = true;
            this.lblMessageWindow.Location = new System.Drawing.Point(12, 191);
            this.lblMessageWindow.Name = "lblMessageWindow";
            this.lblMessageWindow.Size = new System.Drawing.Size(71, 13);
            this.lblMessageWindow.TabIndex = 22;
            this.lblMessageWindow.Text = "Message Log";
            // 
            // btnStatus
            // 
            this.btnStatus.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnStatus.Location = new System.Drawing.Point(96, 347);
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.Size = new System.Drawing.Size(75, 23);
            this.btnStatus.TabIndex = 17;
            this.btnStatus.Text = "Status...";
            this.btnStatus.UseVisualStyleBackColor = true;
            this.btnStatus.Click += new System.EventHandler(this.btnStatus_Click);
            // 
            // txtMessageWindow
            // 
            this.txtMessageWindow.Location = new System.Drawing.Point(6, 204);
            this.txtMessageWindow.Multiline = true;
            this.txtMessageWindow.Name = "txtMessageWindow";
            this.txtMessageWindow.ReadOnly = true;
            this.txtMessageWindow.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtMessageWindow.Size = new System.Drawing.Size(440, 137);
            this.txtMessageWindow.TabIndex = 21;
            this.txtMessageWindow.WordWrap = false;
            // 
            // bgwStartServer
            // 
            this.bgwStartServer.WorkerReportsProgress = true;
            this.bgwStartServer.WorkerSupportsCancellation = true;
            this.bgwStartServer.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwStartServer_DoWork);
            this.bgwStartServer.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwStartServer_ProgressChanged);
            this.bgwStartServer.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwStartServer_RunWorkerCompleted);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.menuStrip1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(5, 5);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(448, 24);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.advancedToolStripMenuItem,
            this.manageFlexServicesToolStripMenuItem,
            this.machineInformationToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // advancedToolStripMenuItem
            // 
            this.advancedToolStripMenuItem.Name = "advancedToolStripMenuItem";
            this.advancedToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.advancedToolStripMenuItem.Text = "Advanced options...";
            this.advancedToolStripMenuItem.Click += new System.EventHandler(this.advancedToolStripMenuItem_Click);
            // 
            // manageFlexServicesToolStripMenuItem
            // 
            this.manageFlexServicesToolStripMenuItem.Name = "manageFlexServicesToolStripMenuItem";
            this.manageFlexServicesToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.manageFlexServicesToolStripMenuItem.Text = "Manage flex services...";
            this.manageFlexServicesToolStripMenuItem.Click += new System.EventHandler(this.manageFlexServicesToolStripMenuItem_Click);
            // 
            // machineInformationToolStripMenuItem
            // 
            this.machineInformationToolStripMenuItem.Name = "machineInformationToolStripMenuItem";
            this.machineInformationToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.machineInformationToolStripMenuItem.Text = "Machine information...";
            this.machineInformationToolStripMenuItem.Click += new System.EventHandler(this.machineInformationToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.onlineHelpToolStripMenuItem,
            this.helpToolStripMenuItem1,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // onlineHelpToolStripMenuItem
            // 
            this.onlineHelpToolStripMenuItem.Name = "onlineHelpToolStripMenuItem";
            this.onlineHelpToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.onlineHelpToolStripMenuItem.Text = "Online support";
            this.onlineHelpToolStripMenuItem.Click += new System.EventHandler(this.onlineHelpToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(142, 22);
            this.helpToolStripMenuItem1.Text = "Help";
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.helpToolStripMenuItem1_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // ConfigureServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(458, 584);
            this.Controls.Add(this.gbServiceControl);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(455, 38);
            this.Name = "ConfigureServer";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Text = "Fennovik Licensing";
            this.Load += new System.EventHandler(this.ConfigureServer_Load);
            this.gbServiceControl.ResumeLayout(false);
            this.gbServiceControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.licenseServerConfigurationQuestionMark)).EndInit();
            this.gbEnvironmentControl.ResumeLayout(false);
            this.gbEnvironmentControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.licenseServerAccessQuestionMark)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
