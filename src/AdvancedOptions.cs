/*
 * Runs a modal dialog that loads license-server settings from a ConfigFileAccess store into its
 * controls, lets the user change or act on them, and writes the settings back only when OK passes
 * its checks. Load fills the license-file list, radio buttons, paths and vendor port from the
 * store. btnOk_Click validates the log path, the diagnostics folder and the port, pushes the port
 * into every LicenseFile, and then sets the remaining attributes. Other buttons act at once rather
 * than on OK: they delete log or diagnostics files, remove environment variables, install or
 * remove the dongle detection service, refresh dongle times, and attach options files to the
 * selected license file. The two reset buttons run their work on the background thread held in ts,
 * and OK and Cancel refuse to close while that thread is alive.
 */
namespace Configure_Fennovik_License_Server
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Security;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.ServiceProcess;
    using CodeMeter;

    public partial class AdvancedOptions : Form
    {
        /// <summary>
        /// Settings store shared with the caller; Load reads from it and btnOk_Click writes to it
        /// one attribute at a time.
        /// </summary>
        private ConfigFileAccess userconfig;
        /// <summary>
        /// Owning form, queried only for whether the server starts automatically with Windows.
        /// </summary>
        private ConfigureServer callingform;
        /// <summary>
        /// Holds the loaded environment variable name, which only decides which radio button Load
        /// checks.
        /// </summary>
        private String env_to_use;
        private String fileorfolder_to_use;
        /// <summary>
        /// Vendor port as read from the store when the dialog is built.
        /// </summary>
        private String _vendor_port_number;
        /// <summary>
        /// The caller's own list, not a copy, so port writes and options-file changes act on the
        /// LicenseFile objects the caller holds.
        /// </summary>
        private List<LicenseFile> licensefiles;
        /// <summary>
        /// Worker thread for the reset tab. When it is non-null and alive a clear is still running,
        /// and OK and Cancel both refuse to close.
        /// </summary>
        private System.Threading.Thread ts;

        /// <summary>
        /// canchangelogfile gates both the log group and the file-or-folder group, so when it is
        /// false neither can be edited, although btnOk_Click still writes their current values
        /// back.
        /// </summary>
        public AdvancedOptions(ConfigFileAccess userconfig, ConfigureServer form1, bool canchangelogfile, List<LicenseFile> listlicensefiles)
        {
            InitializeComponent();
            this.userconfig = userconfig;
            callingform = form1;
            gbLogFile.Enabled = canchangelogfile;
            gbfileorfolder.Enabled = canchangelogfile;
            licensefiles = listlicensefiles;
            _vendor_port_number = userconfig.getAttribute(ConfigNames.vendor_port_number);
        }

        /// <summary>
        /// Runs when the dialog is shown; apart from the vendor port read in the constructor, every
        /// read from the store happens here.
        /// </summary>
        private void AdvancedOptions_Load(object sender, EventArgs e)
        {
            InitialiseAdvancedOptionsTooltips();   //Some comments on these Tooltips.... They may look alittle wordy.. but the aim was to ensure that we do not place the users in the "Help" file.
                                                  // We have done everything to give the user all the information required, right there in the GUI

            if (licensefiles != null && licensefiles.Count > 0)
            {
                // Items hold the LicenseFile objects themselves, so the list shows each one's
                // ToString and SelectedItem casts straight back to LicenseFile.
                foreach (LicenseFile licensefile in licensefiles)
                {
                    lbLicenseFiles.Items.Add(licensefile);
                }
                // Selecting the first entry raises SelectedIndexChanged, which fills the options
                // file box and sets the add, remove and edit buttons for that file.
                lbLicenseFiles.SetSelected(0, true);
            }
            else
            {
                // With no license files the options-file buttons stay disabled, since each of them
                // needs a selected LicenseFile.
                btnEditOptionsFile.Enabled = false;
                btnAddOptionFile.Enabled = false;
                btnRemoveOptionFile.Enabled = false;
            }

            // Only the Fennovik clear button is gated on admin roles here. The LM clear button is
            // gated by the acknowledgement checkbox instead.
            btnsisclrlicsettings.Enabled = AdminUserCheck.UserRolesEnabled();

            // A stored value matching none of the four cases leaves every environment radio button
            // unchecked; btnOk_Click then falls to its final else and saves SLBSLS_LICENSE_FILE.
            env_to_use = userconfig.getAttribute(ConfigNames.use_env); //environment variable to use
            switch (env_to_use)
            {
                case "LM_LICENSE_FILE":
                    rblm.Checked = true;
                    break;
                case "SLBSLS_LICENSE_FILE":
                    rbslbsls.Checked = true;
                    break;
                case "SLBFD_LICENSE_FILE": //support for legacy sls
                    rbslbfd.Checked = true;
                    break;
                case "LMGRD.VELROREN_LICENSE_FILE":
                    rblmgrd_velroren.Checked = true;
                    break;
            }

            // A value other than "file" or "folder" leaves both buttons unchecked, and OK then
            // saves "folder".
            fileorfolder_to_use = userconfig.getAttribute(ConfigNames.file_location_type);
            switch (fileorfolder_to_use)
            {
                case "file":
                    rbfileuse.Checked = true;
                    break;
                case "folder":
                    rbfolderuse.Checked = true;
                    break;
            }

            tblogfilepath.Text = userconfig.getAttribute(ConfigNames.dbg_file_name);
            tbdiagfilepath.Text = userconfig.getAttribute(ConfigNames.diag_file_loc);

            // The store keeps booleans as the strings "True" and "False"; any other text,
            // including a missing value, shows as overwrite here.
            if (userconfig.getAttribute(ConfigNames.append_flex_log) == "True")
            {
                rbAppendLog.Checked = true;
            }
            else
            {
                rbOverwriteLog.Checked = true;
            }

            // Only the exact text "True" ticks the check; anything else leaves it clear.
            if (userconfig.getAttribute(ConfigNames.check_hostID) == "True")
            {
                chkbox_chk_hostid.Checked = true;
            }
            else
            {
                chkbox_chk_hostid.Checked = false;
            }

            //Codemeter settings
            if (AdminUserCheck.UserRolesEnabled())
            {
                // The designer creates this checkbox disabled, so it becomes usable only for users
                // passing the role check while the main form's start-with-Windows option is
                // ticked.
                if (callingform.IsStartAutomaticallyWithWindowsChecked())
                {
                    cbInstallCodemeterDetector.Enabled = true;
                }
                else
                {
                    cbInstallCodemeterDetector.Enabled = false;
                }
            }

            if (cbInstallCodemeterDetector.Enabled)
            {
                // The checkbox mirrors whether the detection service is running; a service that
                // exists but is stopped leaves it unticked.
                ServiceController sc = new ServiceController("VELROREN Dongle detection");
                try
                {
                    // Reading Status for a service that does not exist throws
                    // InvalidOperationException, which the catch below treats as not installed.
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        cbInstallCodemeterDetector.Checked = true;
                    }
                }
                catch (InvalidOperationException)
                {
                    // no service, that's fine
                    cbInstallCodemeterDetector.Checked = false;
                }
            }

            // The handler is attached only after Checked was set above, so loading the current
            // service state does not run the installer.
            cbInstallCodemeterDetector.CheckedChanged += cbInstallCodemeterDetector_CheckedChanged;
            // The port is shown as stored; validation happens only when OK is pressed.
            vendor_port_textbox.Text = userconfig.getAttribute(ConfigNames.vendor_port_number);
        }

        /// <summary>
        /// Pushes the trimmed port text into every license file and saves each one; btnOk_Click
        /// does the same work inline after validating the port.
        /// </summary>
        private void write_vendor_ports()
        {
            foreach (LicenseFile l in licensefiles)
            {
                l.write_vendor_port(vendor_port_textbox.Text.Trim());
                l.saveChanges();
            }
        }
        /// <summary>
        /// Order matters: the log path and diagnostics folder are checked first, then the port, and
        /// each failure returns with the dialog still open. Attributes set before a failing step
        /// stay set in the store.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            //Cancel attempt to save settings/ exit 
            //if we are in the middle of working on license settings deletion
            if (ts != null && ts.IsAlive)
            {
                MessageBox.Show("Please wait until all license settings are deleted", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            //Test if log file can be created or done okay
            try
            {
                // An existing log file is left alone; a missing one is created empty and closed at
                // once, which proves the path is writable and leaves the new file in place.
                if (!File.Exists(tblogfilepath.Text))
                {
                    File.CreateText(tblogfilepath.Text).Close();
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Permission failures get their own message; any other creation error, such as a
                // malformed path or name, goes to the generic message below.
                MessageBox.Show("You do not have permission's to write to the following area " + tblogfilepath.Text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            catch (Exception)
            {
                MessageBox.Show("A problem occurred creating a debug file, please check if you have entered a valid path and file name.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Test if diagnostics file can be created or done okay
            //no diag file being created here, we just check folder exists
            if (Directory.Exists(tbdiagfilepath.Text))
            {
                // Only the folder's existence is checked and no file is written; the path is
                // stored at once, before the port is validated.
                userconfig.setAttribute(ConfigNames.diag_file_loc, tbdiagfilepath.Text);
            }
            else
            {
                MessageBox.Show("This is not a valid folder " + tbdiagfilepath.Text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Empty text clears the port in every license file and in the store. Otherwise the
            // trimmed text must parse: " 2700 " trims to "2700", parses to 2700 and is written,
            // while "0", "-5", "abc" or spaces only all end in the invalid port message.
            if (vendor_port_textbox.Text != "")
            {
                try
                {
                    String port_text = vendor_port_textbox.Text.Trim();
                    int port_number;

                    // Int32.TryParse rejects non-numeric text and values outside the int range,
                    // and the second test rejects zero and negatives.
                    if (Int32.TryParse(port_text, out port_number) && port_number > 0)
                    {
                        // Each license file is rewritten and saved before the store is updated;
                        // only NotFiniteNumberException is caught here, so an exception from
                        // saveChanges leaves this handler.
                        foreach (LicenseFile l in licensefiles)
                        {
                            l.write_vendor_port(port_text);
                            l.saveChanges();
                        }
                        userconfig.setAttribute(ConfigNames.vendor_port_number, vendor_port_textbox.Text.Trim());
                    }
                    else
                    {
                        // Thrown only to reach the catch below, which shows the single
                        // invalid-port message and keeps the dialog open.
                        throw new System.NotFiniteNumberException("invalid port number");
                    }
                }
                catch (System.NotFiniteNumberException)
                {
                    MessageBox.Show("You have entered an invalid port number.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                // The empty case also rewrites and saves every license file, with an empty port.
                foreach (LicenseFile l in licensefiles)
                {
                    l.write_vendor_port("");
                    l.saveChanges();
                }
                userconfig.setAttribute(ConfigNames.vendor_port_number, "");
            }

            //Check hostid
            if (chkbox_chk_hostid.Checked)
            {
                // Saved as the same "True" or "False" strings that Load compares against.
                userconfig.setAttribute(ConfigNames.check_hostID, "True");
            }
            else
            {
                userconfig.setAttribute(ConfigNames.check_hostID, "False");
            }

            //If append or overwrite log file
            if (rbAppendLog.Checked)
            {
                userconfig.setAttribute(ConfigNames.append_flex_log, "True");
            }
            else
            {
                userconfig.setAttribute(ConfigNames.append_flex_log, "False");
            }
            //Set the environment variable to use
            if (rblm.Checked)
            {
                userconfig.setAttribute(ConfigNames.use_env, "LM_LICENSE_FILE");
            }
            else if (rblmgrd_velroren.Checked)
            {
                userconfig.setAttribute(ConfigNames.use_env, "LMGRD.VELROREN_LICENSE_FILE");
            }
            else if (rbslbfd.Checked)
            {
                userconfig.setAttribute(ConfigNames.use_env, "SLBFD_LICENSE_FILE");
            }
            else
            {
                // The final else also covers no environment button being checked, so
                // SLBSLS_LICENSE_FILE is what gets written by default.
                userconfig.setAttribute(ConfigNames.use_env, "SLBSLS_LICENSE_FILE");
            }
            //Set the log file
            userconfig.setAttribute(ConfigNames.dbg_file_name, tblogfilepath.Text);
            //File or folder to use for license file
            if (rbfileuse.Checked)
            {
                userconfig.setAttribute(ConfigNames.file_location_type, "file");
            }
            else
            {
                // Reached when File is unchecked, including when neither button is checked.
                userconfig.setAttribute(ConfigNames.file_location_type, "folder");
            }

            //closedown: the calling form applies the changes once this dialog has closed
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Cancel writes no attributes; work already done by the immediate-action buttons is not
        /// undone.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            //Cancel attempt to exit, 
            //if we are in the middle of working on license settings deletion
            if (ts != null && ts.IsAlive)
            {
                MessageBox.Show("Please wait until all license settings are deleted", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.Close();
        }

        /// <summary>
        /// Removes only the user-scope variable for the selected button; machine-scope values and
        /// registry entries are handled on the reset tab.
        /// </summary>
        private void btnRemoveEnv_Click(object sender, EventArgs e)
        {
            try
            {
                if (rblmgrd_velroren.Checked)
                {
                    // Setting a variable to null deletes it at the given scope.
                    Environment.SetEnvironmentVariable("LMGRD.VELROREN_LICENSE_FILE", null, System.EnvironmentVariableTarget.User);
                }
                else if (rbslbfd.Checked)
                {
                    Environment.SetEnvironmentVariable("SLBFD_LICENSE_FILE", null, System.EnvironmentVariableTarget.User);
                }
                else if (rbslbsls.Checked)
                {
                    Environment.SetEnvironmentVariable("SLBSLS_LICENSE_FILE", null, System.EnvironmentVariableTarget.User);
                }
                else
                {
                    // Reached for rblm and also when no environment button is checked.
                    MessageBox.Show("You cannot remove LM_LICENSE_FILE environment variable, if you wish to do this please do so manually", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Security.SecurityException)
            {
                // A SecurityException is the one failure reported here.
                MessageBox.Show("You do not have permission to remove this environement variable, please contact your IT department.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void btnflexlogdir_Click(object sender, EventArgs e)
        {
            try
            {
                // A local dialog is created rather than using the designer's folderBrowserDialog1
                // field, so that field's description text is not shown.
                FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
                if (DialogResult.OK == folderBrowserDialog1.ShowDialog())
                {
                    // The chosen folder gets the fixed file name dbg.log: picking a folder named
                    // Logs gives Logs, the separator, then dbg.log. Nothing is created until OK.
                    tblogfilepath.Text = folderBrowserDialog1.SelectedPath + Path.DirectorySeparatorChar + "dbg.log";
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void btnTrimLogFile_Click(object sender, EventArgs e)
        {
            try
            {
                // A missing file is a no-op and keeps the button enabled; after a delete the
                // button stays disabled for the rest of this dialog.
                if (File.Exists(tblogfilepath.Text))
                {
                    File.Delete(tblogfilepath.Text);
                    btnTrimLogFile.Enabled = false;
                }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("You do not have permission to delete the following file: " + tblogfilepath.Text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (IOException exception)
            {
                // IOException covers cases such as the file being held open by another process.
                MessageBox.Show("Unable to delete the following file: " + tblogfilepath.Text + "\n" + exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void btndiaglogdir_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
                if (DialogResult.OK == folderBrowserDialog1.ShowDialog())
                {
                    // Only the folder is stored; btnOk_Click later insists that it exists.
                    tbdiagfilepath.Text = folderBrowserDialog1.SelectedPath;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void btnrmdiagFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Matches names starting with diag and ending in .txt in that folder only, not in
                // subfolders; no matches deletes nothing but still disables the button.
                string[] files = Directory.GetFiles(tbdiagfilepath.Text, "diag*.txt");
                foreach (string file in files)
                {
                    File.Delete(file);
                }
                btnrmdiagFile.Enabled = false;
            }
            //Cannot remove diagnostics file
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("You do not have permission to delete the diagnostic files in the following folder : " + tbdiagfilepath.Text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (IOException exception)
            {
                // A missing folder raises DirectoryNotFoundException, which is an IOException and
                // lands here.
                MessageBox.Show("Unable to delete the diagnostic files in the following folder : " + tbdiagfilepath.Text + "\n" + exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void btnUpdateDongleTime_Click(object sender, EventArgs e)
        {
            // Checked first so a missing runtime gets its own message instead of failing inside
            // updatecmsticktime.
            if (!codemeterRuntimeIsInstalled())
            {
                MessageBox.Show("Error: Codemeter runtime is not installed. Dongle times have not been updated.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (updatecmsticktime())
            {
                // Disabled whenever updatecmsticktime returns true, which happens once any dongle
                // is listed, even if its time update failed and was reported.
                btnUpdateDongleTime.Enabled = false;
            }
            else
            {
                MessageBox.Show("Could not find any CodeMeter dongles, please plug in your dongle and try again", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Treats any exception from constructing Api as the runtime being absent; the instance is
        /// discarded.
        /// </summary>
        private bool codemeterRuntimeIsInstalled()
        {
            try
            {
                Api CmApi = new Api();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //Update codemeter time
        /*
         * How to:
         *  1. Open your CodeMeter Stick
         *  2. get all the boxes attached to the local computer
         *  3. update the certified time of each box from the configured time servers
         */

        bool updatecmsticktime()
        {
            //Call constructor
            Api CmApi = new Api();
            // Returns false only when the local subsystem cannot be opened or no dongle is listed.
            // Once dongles are listed it returns true, even if every time update failed, because
            // those failures are shown per dongle.
            HCMSysEntry cmAccessHandle = null;
            HCMSysEntry specificBoxHandle = null;
            CmBoxInfo[] box = new CmBoxInfo[1];

            // Access the local CodeMeter subsystem
            CmAccess ControlAccess = new CmAccess();
            ControlAccess.Ctrl = CmAccess.Option.NoUserLimit;
            // A null handle ends the method with false before any dongles are queried.
            cmAccessHandle = CmApi.CmAccess(CmAccessOption.Local, ControlAccess);

            // If a dongle is attached to the computer, access handle is not null.
            if (cmAccessHandle == null)
            {
                return false;
            }

            // Lets get all the dongles attached to the local computer
            box = CmApi.CmGetBoxes(cmAccessHandle, CmGetBoxesOption.AllPorts);

            // With no dongles the subsystem handle is released before returning false, matching
            // the release at the end.
            if (box.Length == 0)
            {
                CmApi.CmRelease(cmAccessHandle);
                return false;
            }
            else
            {
                for (int i = 0; i < box.Length; i++)
                {
                    CmAccess CmAccessAgain = new CmAccess();
                    CmAccessAgain.BoxInfo = box[i];
                    // create an access to the target dongle
                    CmAccessAgain.Ctrl = CmAccess.Option.NoUserLimit;
                    // A second access is opened for each dongle by setting its BoxInfo; a null
                    // handle skips that dongle without a message.
                    specificBoxHandle = CmApi.CmAccess(CmAccessOption.Local, CmAccessAgain);
                    if (specificBoxHandle != null)
                    {
                        //boolean result to see if update went okay or not
                        bool boolretval = false;
                        string timeservetouse = userconfig.getAttribute(ConfigNames.codemeter_time_server);
                        // Servers are separated by semicolons and tried in order until one
                        // succeeds. With "a;b", a failure on a moves on to b, while a success on a
                        // stops the loop so b is never contacted.
                        string[] timeservertouse_arry = timeservetouse.Split(';');
                        //try each time server in turn
                        for (int j = 0; j < timeservertouse_arry.Length; j++)
                        {
                            boolretval = CmApi.CmSetCertifiedTimeUpdate(specificBoxHandle, timeservertouse_arry[j]);
                            if (boolretval)
                            {
                                break;
                            }
                        }

                        // Only one error is shown per dongle, taken from the most recent API call,
                        // which is the last server tried.
                        if (!boolretval)
                        {
                            // Code 118 gets a connection and proxy message; any other code shows
                            // the text returned by the CodeMeter API.
                            if ((int)CmApi.CmGetLastErrorCode() == 118)
                            {
                                MessageBox.Show("There may be a problem with your internet connection, or your proxy has not been configured. Please contact your IT department to proceed", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                MessageBox.Show("The CodeMeter software returned the following error: " + CmApi.CmGetLastErrorText(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                        }
                        // Don't forget to release the specimens handle
                        CmApi.CmRelease(specificBoxHandle);
                    }
                }
            }
            // Released after every per-dongle handle has been released.
            CmApi.CmRelease(cmAccessHandle);

            return true;
        }

        /// <summary>
        /// Runs InstallUtil synchronously on the UI thread: install when the box becomes ticked,
        /// uninstall with /U when it is cleared, and after an install start the service and wait
        /// for it to leave Stopped.
        /// </summary>
        private void cbInstallCodemeterDetector_CheckedChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Disabled while the tool runs so another toggle cannot start a second run; both exit
            // paths below restore it.
            cbInstallCodemeterDetector.Enabled = false;

            string filePath = "";
            string svcFile = "";

            if (cbInstallCodemeterDetector.Checked)
            {
                // Unquoted: Process.Start quotes the file name itself, and Mono does not take quotes in it.
                filePath = Environment.GetEnvironmentVariable("SystemRoot") + "\\Microsoft.NET\\Framework\\v4.0.30319\\InstallUtil.exe";
                // The executable path is quoted so a startup folder containing spaces stays a
                // single argument.
                svcFile = "\"" + Application.StartupPath + "\\CodeMeterDetection.exe\"";
            }
            else
            {
                filePath = Environment.GetEnvironmentVariable("SystemRoot") + "\\Microsoft.NET\\Framework\\v4.0.30319\\InstallUtil.exe";
                // /U makes InstallUtil uninstall the same assembly.
                svcFile = " /U \"" + Application.StartupPath + "\\CodeMeterDetection.exe\"";
            }

            Process installUtil = new Process()
            {
                StartInfo = {
                 UseShellExecute      = false,
                 CreateNoWindow       = true,
                 RedirectStandardOutput = true,
                 FileName = filePath,
                 Arguments = svcFile}
            };
            installUtil.Start();
            // The redirected output is read to its end, so a full pipe cannot stop the tool.
            installUtil.StandardOutput.ReadToEnd();
            // Waits for the tool to exit before the service is queried; the tool's exit code is
            // not checked.
            installUtil.WaitForExit();

            if (cbInstallCodemeterDetector.Checked)
            {
                // try to start the service straight away
                ServiceController sc = new ServiceController("VELROREN Dongle detection");
                try
                {
                    // Only a Stopped service is started; one that is already running or starting
                    // is left alone.
                    if (sc.Status == ServiceControllerStatus.Stopped)
                    {
                        sc.Start();
                        // Polls once a second, refreshing the cached Status, until the service
                        // leaves Stopped.
                        while (sc.Status == ServiceControllerStatus.Stopped)
                        {
                            // Sleep one second
                            System.Threading.Thread.Sleep(1000);
                            sc.Refresh();
                        }
                    }
                }
                catch (InvalidOperationException exception)
                {
                    // Cursor and checkbox are restored before returning, and the checkbox keeps
                    // its ticked state.
                    MessageBox.Show("Unable to start VELROREN Dongle detection, because no service was created to start." + "\n" + exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Cursor.Current = Cursors.Default;
                    cbInstallCodemeterDetector.Enabled = true;
                    return;
                }
            }
            Cursor.Current = Cursors.Default;
            cbInstallCodemeterDetector.Enabled = true;
        }

        private void lbLicenseFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected, in which case the controls keep their
            // current state.
            LicenseFile l = (LicenseFile)lbLicenseFiles.SelectedItem;
            if (l != null)
            {
                // A non-empty path switches the controls to replace mode and enables remove and
                // edit.
                if (l.OptionFileDetails.path2optionfile != "")
                {
                    tBoptionfilepath.Text = l.OptionFileDetails.path2optionfile;
                    btnAddOptionFile.Text = "Replace options file";
                    btnRemoveOptionFile.Enabled = true;
                    btnEditOptionsFile.Enabled = true;
                }
                else
                {
                    btnAddOptionFile.Text = "Add options file";
                    btnRemoveOptionFile.Enabled = false;
                    btnEditOptionsFile.Enabled = false;
                    tBoptionfilepath.Text = "";
                }
            }
        }

        /// <summary>
        /// A null selection is turned into ArgumentOutOfRangeException only to reach the shared
        /// no-selection message below.
        /// </summary>
        private void btnAddOptionFile_Click(object sender, EventArgs e)
        {
            try
            {
                LicenseFile l = (LicenseFile)lbLicenseFiles.SelectedItem;
                if (l != null)
                {
                    OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
                    if (DialogResult.OK == OpenFileDialog1.ShowDialog())
                    {
                        // The path is set on the object first and written to disk by saveChanges;
                        // the buttons and text box change only after the save succeeds.
                        l.add_options_file(OpenFileDialog1.FileName);

                        try
                        {
                            l.saveChanges();
                            btnRemoveOptionFile.Enabled = true;
                            btnAddOptionFile.Text = "Replace options file";
                            btnEditOptionsFile.Enabled = true;
                            tBoptionfilepath.Text = l.OptionFileDetails.path2optionfile;

                        }
                        catch (UnauthorizedAccessException)
                        {
                            // After a permission failure the buttons and text box are left as they
                            // were.
                            MessageBox.Show("You do not have permission to edit the following file: " + l.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show("No license file was selected", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        /// <summary>
        /// Acts only when the selected file has an options file path; otherwise the remove button
        /// is disabled, so normal use does not reach the empty case.
        /// </summary>
        private void btnRemoveOptionFile_Click(object sender, EventArgs e)
        {
            try
            {
                LicenseFile l = (LicenseFile)lbLicenseFiles.SelectedItem;
                if (l.OptionFileDetails.path2optionfile != "")
                {
                    // As with adding, the controls switch back to add mode only after saveChanges
                    // succeeds.
                    l.remove_options_file();

                    try
                    {
                        l.saveChanges();
                        btnAddOptionFile.Text = "Add options file";
                        btnRemoveOptionFile.Enabled = false;
                        btnEditOptionsFile.Enabled = false;
                        tBoptionfilepath.Text = "";
                    }
                    catch (UnauthorizedAccessException)
                    {
                        MessageBox.Show("You do not have permission to edit the following file: " + l.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show("No license file was selected", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void btnEditOptionsFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Process.Start opens the path with the program the shell associates with its
                // extension; an empty box or a missing file lands in the catch.
                Process.Start(tBoptionfilepath.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("Cannot launch default editor.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        /// <summary>
        /// Both clear buttons are disabled before the thread starts and re-enabled when it ends, so
        /// only one clear thread runs at a time and ts always refers to it.
        /// </summary>
        private void btnclrlicsettings_Click(object sender, EventArgs e)
        {
            btnsisclrlicsettings.Enabled = false;
            btnlmclrlicsettings.Enabled = false;
            ts = new System.Threading.Thread(() =>      //ts thread - lambda  method
            {
                try
                {//lmgrd remove Microsoft.Win32.Registry 
                    // doworksis shows its own confirmation, so answering No still reaches the
                    // re-enable call.
                    doworksis();
                    // Invoke runs updateclearbutton on the UI thread; if the button no longer has
                    // a window handle Invoke throws InvalidOperationException, which the catch
                    // swallows so the thread ends quietly.
                    btnsisclrlicsettings.Invoke(new UpdateButton(updateclearbutton));
                }
                catch (InvalidOperationException)
                { }
            }
             );
            ts.Start();
        }

        private void doworksis()
        {
            // Nothing is removed unless the user answers Yes.
            if (DialogResult.Yes == MessageBox.Show("Fennovik FLEXnet license settings will be removed from your PC.\nDo you want to continue?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                // One try block covers all six removals, so the first failure skips the remaining
                // ones. Machine scope normally needs administrator rights, so the user-scope
                // removals come first.
                try
                {
                    Environment.SetEnvironmentVariable("LMGRD.VELROREN_LICENSE_FILE", null, EnvironmentVariableTarget.User);
                    Environment.SetEnvironmentVariable("SLBFD_LICENSE_FILE", null, EnvironmentVariableTarget.User);
                    Environment.SetEnvironmentVariable("SLBSLS_LICENSE_FILE", null, EnvironmentVariableTarget.User);
                    Environment.SetEnvironmentVariable("LMGRD.VELROREN_LICENSE_FILE", null, EnvironmentVariableTarget.Machine);
                    Environment.SetEnvironmentVariable("SLBFD_LICENSE_FILE", null, EnvironmentVariableTarget.Machine);
                    Environment.SetEnvironmentVariable("SLBSLS_LICENSE_FILE", null, EnvironmentVariableTarget.Machine);
                }
                catch (Exception)
                {
                    MessageBox.Show("Problem occureded deleting the environment license settings", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                const string flexlmRoot = "SOFTWARE\\FLEXlm License Manager";
                // The presence of the ProgramFilesDir (x86) value marks 64-bit Windows, where the
                // license manager key lives under Wow6432Node; without it the plain SOFTWARE path
                // is used.
                object wow6432 = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion", "ProgramFilesDir (x86)", null);
                var subRootHKLM = (wow6432 == null) ? (flexlmRoot) : ("SOFTWARE\\Wow6432Node\\FLEXlm License Manager");
                try
                {
                    // now clean up values in registry 
                    object value;

                    // GetValue returns null for a missing value, so each deletion runs only when
                    // the value exists, and the key is reopened writable for each one.
                    value = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\" + subRootHKLM, "LMGRD.VELROREN_LICENSE_FILE", null);
                    if (value != null)
                    {
                        // Opening this key for writing usually needs administrator rights; a
                        // failure skips the remaining values and shows the registry message.
                        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subRootHKLM, true);
                        rk.DeleteValue("LMGRD.VELROREN_LICENSE_FILE");
                        rk.Close();
                    }

                    value = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\" + subRootHKLM, "SLBFD_LICENSE_FILE", null);
                    if (value != null)
                    {
                        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subRootHKLM, true);
                        rk.DeleteValue("SLBFD_LICENSE_FILE");
                        rk.Close();
                    }

                    value = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\" + subRootHKLM, "SLBSLS_LICENSE_FILE", null);
                    if (value != null)
                    {
                        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subRootHKLM, true);
                        rk.DeleteValue("SLBSLS_LICENSE_FILE");
                        rk.Close();
                    }

                }
                catch (Exception)
                {
                    MessageBox.Show("Problem occurred deleting the registry license settings", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke and re-enables both clear buttons, whatever the
        /// worker did.
        /// </summary>
        private void updateclearbutton()   
        {
            btnsisclrlicsettings.Enabled = true;   
            btnlmclrlicsettings.Enabled = true; 
        }

        private void btnlmclrlicsettings_Click(object sender, EventArgs e)
        {
            // The acknowledgement checkbox must be ticked; otherwise nothing starts and both
            // buttons stay enabled.
            if (rbunderderstandclrsetting.Checked)
            {
                btnsisclrlicsettings.Enabled = false;
                btnlmclrlicsettings.Enabled = false;
                // Same pattern as the other clear button, and it shares ts, so OK and Cancel also
                // wait for this thread.
                ts = new System.Threading.Thread(() =>      //ts thread - lambda  method
                                                            {
                     try{//lmgrd remove Microsoft.Win32.Registry 
                         doworkLM();
                         btnsisclrlicsettings.Invoke(new UpdateButton(updateclearbutton));
                     }catch (InvalidOperationException)
                         {}
                 }
                 ); 
                ts.Start();
            }
            else
            {
                MessageBox.Show("Please read the disclaimer and check the button to acknowledge you understand the effect of clearing the LM_LICENSE_FILE settings", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        private void doworkLM()
        {
            const string flexlmRoot = "SOFTWARE\\FLEXlm License Manager";
            object wow6432 = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion", "ProgramFilesDir (x86)", null);
            // Computed before the prompt, with the same 64-bit rule as in doworksis.
            var subRootHKLM = (wow6432 == null) ? (flexlmRoot) : ("SOFTWARE\\Wow6432Node\\FLEXlm License Manager");

            if (DialogResult.Yes == MessageBox.Show("LM_LICENSE_FILE FlexNet license settings will be removed from your PC.This may affect any non Fennovik applications that use FlexNet on  your machine.\nDo you want to continue?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                try
                {
                    // User scope comes first, so if the machine-scope removal fails the user
                    // variable is already gone.
                    Environment.SetEnvironmentVariable("LM_LICENSE_FILE", null, EnvironmentVariableTarget.User);
                    Environment.SetEnvironmentVariable("LM_LICENSE_FILE", null, EnvironmentVariableTarget.Machine);
                }
                catch (Exception)
                {
                    MessageBox.Show("Problem occurred deleting the environment license settings", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                try
                {
                    object value;
                    // The value is deleted only when present, through a writable handle to the
                    // same key.
                    value = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\" + subRootHKLM, "LM_LICENSE_FILE", null);
                    if (value != null)
                    {
                        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subRootHKLM, true);
                        rk.DeleteValue("LM_LICENSE_FILE");
                        rk.Close();
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Problem occurred deleting the registry license settings", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        private void InitialiseAdvancedOptionsTooltips()
        {
            // Label all the TAB controls on the advanced options form
            ToolTip AdvancedOptionsTooltips1 = new ToolTip();
            // Times are in milliseconds: a tip appears after one second, stays for five seconds,
            // and takes half a second between neighbouring controls. ShowAlways false shows tips
            // only while this form is active.
            AdvancedOptionsTooltips1.AutoPopDelay = 5000;
            AdvancedOptionsTooltips1.InitialDelay = 1000;
            AdvancedOptionsTooltips1.ReshowDelay = 500;
            AdvancedOptionsTooltips1.ShowAlways = false;
            //Setting up the tooltip text to be displayed for each control.
            AdvancedOptionsTooltips1.SetToolTip(this.btnAddOptionFile, "Add an options file to the currently selected" + System.Environment.NewLine + "license file.");
            AdvancedOptionsTooltips1.SetToolTip(this.btndiaglogdir, "Select a new location for the diagnostics file.");
            AdvancedOptionsTooltips1.SetToolTip(this.btnEditOptionsFile, "Edit the options file.");
            AdvancedOptionsTooltips1.SetToolTip(this.btnflexlogdir, "Select a new location for the log file.");
            AdvancedOptionsTooltips1.SetToolTip(this.btnlmclrlicsettings, "Erase all the LM_LICENSE_FILE settings in the" + System.Environment.NewLine + "registry, user environment and system environment" + System.Environment.NewLine + "variables.  Admin permissions are required for some" + System.Environment.NewLine + "clear operations to work.");
            AdvancedOptionsTooltips1.SetToolTip(this.btnRemoveEnv, "Remove any settings for the user environment variable" + System.Environment.NewLine + "selected.  See the reset tab for other reset options.");
            AdvancedOptionsTooltips1.SetToolTip(this.btnRemoveOptionFile, "Remove an options file from the currently selected license file.");
            AdvancedOptionsTooltips1.SetToolTip(this.btnrmdiagFile, "Deletes all diagnostics files.");
            AdvancedOptionsTooltips1.SetToolTip(this.btnsisclrlicsettings, "Erases all the Fennovik specific settings in the" + System.Environment.NewLine + "registry, user environment and system environment variables." + System.Environment.NewLine + "Admin permissions are required for some clear operations to work.");
            AdvancedOptionsTooltips1.SetToolTip(this.btnTrimLogFile, "Deletes the log file. Changes can" + System.Environment.NewLine + "only be made when the license server" + System.Environment.NewLine + "is not running.");
            AdvancedOptionsTooltips1.SetToolTip(this.btnUpdateDongleTime, "Update times in the CodeMeter dongle.  An internet" + System.Environment.NewLine + "connection is required.  This may be required if the" + System.Environment.NewLine + "dongle appears to be connected but the license server" + System.Environment.NewLine + "doesn’t see it correctly.");
            AdvancedOptionsTooltips1.SetToolTip(this.cbInstallCodemeterDetector, "Check to Install the CodeMeter detector.  This means" + System.Environment.NewLine + "that if a dongle is plugged in or removed the license server" + System.Environment.NewLine + " will be reread and the available licenses updated.");
            AdvancedOptionsTooltips1.SetToolTip(this.chkbox_chk_hostid, "If checked, license file ids will be checked when added" + System.Environment.NewLine + "to ensure they are valid.");
            AdvancedOptionsTooltips1.SetToolTip(this.lbLicenseFiles, "Use to add options files to the license file.  Options" + System.Environment.NewLine + "files allow various setups to be configured.  See the Flex " + System.Environment.NewLine + "licensing manual for more details.");
            AdvancedOptionsTooltips1.SetToolTip(this.rbAppendLog, "Appended to the log file. Existing entries will be kept when" + System.Environment.NewLine + "the server is restarted. Changes can only be made when the" + System.Environment.NewLine + "license server is not running.");
            AdvancedOptionsTooltips1.SetToolTip(this.rbOverwriteLog, "Overwrite the log file. Existing entries will be lost when the" + System.Environment.NewLine + "server is restarted. Changes can only be made when the" + System.Environment.NewLine + "license server is not running");
            AdvancedOptionsTooltips1.SetToolTip(this.rbfileuse, "Use license files.");
            AdvancedOptionsTooltips1.SetToolTip(this.rbfolderuse, "Use a license folder. Pick a folder containing multiple" + System.Environment.NewLine + "license files. The files must end with the" + System.Environment.NewLine + "extension .lic");
            AdvancedOptionsTooltips1.SetToolTip(this.tbdiagfilepath, "Location of the diagnostics file.  This file can be" + System.Environment.NewLine + "accessed by pressing diagnostics on the main page.");
            AdvancedOptionsTooltips1.SetToolTip(this.tblogfilepath, "Location of the license log file. Changes can" + System.Environment.NewLine + "only be made when the license server is not running.");
            AdvancedOptionsTooltips1.SetToolTip(this.tBoptionfilepath, "Options file for the selected license.  Press the edit" + System.Environment.NewLine + "button to edit the file.  Ensure any syntax in the options" + System.Environment.NewLine + "file is valid. Invalid syntax in options files" + System.Environment.NewLine + "will cause problems.");
            // One text is shared by all four environment radio buttons.
            string EnvMsg = "Select the environment variable to be used." + System.Environment.NewLine + "Unless you have specific requirements leave" + System.Environment.NewLine + "set as SLBSLS_LICENSE_FILE.";
            AdvancedOptionsTooltips1.SetToolTip(this.rbslbfd, EnvMsg);
            AdvancedOptionsTooltips1.SetToolTip(this.rbslbsls, EnvMsg);
            AdvancedOptionsTooltips1.SetToolTip(this.rblm, EnvMsg);
            AdvancedOptionsTooltips1.SetToolTip(this.rblmgrd_velroren, EnvMsg);
            AdvancedOptionsTooltips1.SetToolTip(this.vendor_port_textbox, "Sets the port of the slbsls vendor daemon. This can be  " + Environment.NewLine + "handy to work with firewalls.");
        }
    }
}
