/*
 * Drives the license server configuration window and its advanced options dialog through the App
 * helper. Each test fills controls and calls event handlers by name. It then checks the saved
 * configuration, the files in the test folder, the registry, an environment batch file or the text
 * the window showed. Replies a dialog will need are queued in app.Answers before the click that
 * opens it, and what the code showed is read back from app.Messages or app.Dialogs. The registry
 * test writes under HKEY_LOCAL_MACHINE, which on Windows needs an elevated process.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Configure_Fennovik_License_Server;
using Microsoft.Win32;
using Xunit;

namespace BeltaVio.Tests
{
    public class JobTests
    {
        /// <summary>
        /// Types a server into the path box and presses Add; the first test shows that an empty
        /// entry adds nothing to the list.
        /// </summary>
        static void AddServer(App app, string server)
        {
            app.Get<TextBox>("tbLicensePath").Text = server;
            app.Click("btnAddPath_Click");
        }

        [Fact]
        public void ServerListIsEditedAppliedAndComesBackAfterOk()
        {
            App next;
            using (var app = new App())
            {
                // The empty string is not listed: the moves below only end as asserted if the list
                // after this loop is 27000@srv1, @srv2, 27001@srv3.
                foreach (string server in new[] { "27000@srv1", "", "@srv2", "27001@srv3" })
                    AddServer(app, server);
                var list = app.Get<ListBox>("lbLicensePaths");
                // Worked through: moving index 1 up gives @srv2, 27000@srv1, 27001@srv3; moving
                // the new index 1 down gives @srv2, 27001@srv3, 27000@srv1; removing index 2 drops
                // 27000@srv1.
                list.SelectedIndex = 1;
                app.Click("btnMoveUp_Click");
                list.SelectedIndex = 1;
                app.Click("btnMoveDown_Click");
                list.SelectedIndex = 2;
                app.Click("btnRemovePath_Click");
                Assert.Equal(new[] { "@srv2", "27001@srv3" }, app.Items("lbLicensePaths"));

                // Apply stores the list and the chosen radio button as "2", and the expected
                // message sets the user variable to 27001@srv3 alone, the second entry, with a
                // trailing ';'.
                app.Get<RadioButton>("radioButton_read_two").Checked = true;
                app.Click("btnApply_Click");
                Assert.Equal(new[] { "@srv2", "27001@srv3" }, app.Config.getAttributes(ConfigNames.server_favourites));
                Assert.Equal("2", app.Config.getAttribute(ConfigNames.saved_radio_button));
                Assert.Contains("SLBSLS_LICENSE_FILE User Environment variable is set to = 27001@srv3;", app.Messages);

                // OK writes exactly one diag*.txt file, and the next App is made from this one
                // before it is disposed, so the reopened window must show what OK saved.
                app.Click("btnOk_Click");
                Assert.Single(Directory.GetFiles(app.Folder, "diag*.txt"));
                next = new App(app);
            }
            using (next)
            {
                Assert.Equal(new[] { "@srv2", "27001@srv3" }, next.Items("lbLicensePaths"));
                Assert.True(next.Get<RadioButton>("radioButton_read_two").Checked);
                // The removed 27000@srv1 still comes back as an autocomplete suggestion, so
                // remembered servers outlive their removal from the list.
                Assert.Contains("27000@srv1", next.Get<TextBox>("tbLicensePath").AutoCompleteCustomSource.Cast<string>());
            }
        }

        [Fact]
        public void CancelAndExitWriteTheDiagnosticsFileAndOnlyExitApplies()
        {
            using (var app = new App())
            {
                AddServer(app, "27000@cancelled");
                // Cancel still writes the diagnostics file but saves no favourites, so the server
                // added before it is dropped.
                app.Click("btnCancel_Click");
                Assert.Single(Directory.GetFiles(app.Folder, "diag*.txt"));
                Assert.Empty(app.Config.getAttributes(ConfigNames.server_favourites));
            }
            using (var app = new App())
            {
                AddServer(app, "27000@applied");
                // Exit from the menu applies like OK: the server added before it ends up in the
                // favourites.
                app.Click("exitToolStripMenuItem_Click");
                Assert.Single(Directory.GetFiles(app.Folder, "diag*.txt"));
                Assert.Equal(new[] { "27000@applied" }, app.Config.getAttributes(ConfigNames.server_favourites));
            }
        }

        [Fact]
        public void AdvancedOptionsSaveEachSettingAndTheMainWindowFollows()
        {
            using (var app = new App())
            using (var options = new AdvancedOptions(app.Config, app.Form, true, new System.Collections.Generic.List<LicenseFile>()))
            {
                options.Show();
                // The dialog's controls are private fields, so the test reaches them by name
                // through App.Field.
                Func<string, Control> control = name => (Control)App.Field(options, name);
                ((TextBox)control("tbdiagfilepath")).Text = app.Folder + "/missing";
                // The first OK fails on the missing diagnostics folder and the second on port -5;
                // each shows one dialog, so they are Dialogs[0] and Dialogs[1] in that order.
                App.Call(options, "btnOk_Click", options, EventArgs.Empty);
                ((TextBox)control("tbdiagfilepath")).Text = app.Folder;
                ((TextBox)control("vendor_port_textbox")).Text = "-5";
                App.Call(options, "btnOk_Click", options, EventArgs.Empty);
                Assert.Contains("This is not a valid folder", app.Dialogs[0]);
                Assert.Contains("You have entered an invalid port number.", app.Dialogs[1]);

                ((RadioButton)control("rblm")).Checked = true;
                ((RadioButton)control("rbfolderuse")).Checked = true;
                ((RadioButton)control("rbOverwriteLog")).Checked = true;
                ((CheckBox)control("chkbox_chk_hostid")).Checked = false;
                ((TextBox)control("tblogfilepath")).Text = app.Folder + "/new.log";
                ((TextBox)control("vendor_port_textbox")).Text = "27050";
                // With valid values one OK saves every setting: use_env LM_LICENSE_FILE,
                // file_location_type folder, append_flex_log False, check_hostID False, the new
                // log path, which is also created, and port 27050.
                App.Call(options, "btnOk_Click", options, EventArgs.Empty);

                Assert.Equal("LM_LICENSE_FILE", app.Config.getAttribute(ConfigNames.use_env));
                Assert.Equal("folder", app.Config.getAttribute(ConfigNames.file_location_type));
                Assert.Equal("False", app.Config.getAttribute(ConfigNames.append_flex_log));
                Assert.Equal("False", app.Config.getAttribute(ConfigNames.check_hostID));
                Assert.Equal(app.Folder + "/new.log", app.Config.getAttribute(ConfigNames.dbg_file_name));
                Assert.Equal("27050", app.Config.getAttribute(ConfigNames.vendor_port_number));
                Assert.True(File.Exists(app.Folder + "/new.log"));
                // The main window follows once the dialog it opens has closed with OK.
                app.Answers.Enqueue("OK");
                // Once the dialog opened here closes with the queued OK, the main window switches
                // to folder wording on the add button and names LM_LICENSE_FILE in the environment
                // group.
                app.Click("advancedToolStripMenuItem_Click");
                Assert.Equal("Add license folder...", app.Get<Button>("btnAddLicenseFile").Text);
                Assert.Equal("All license servers for LM_LICENSE_FILE", app.Get<GroupBox>("gbEnvironmentControl").Text);
            }
        }

        [Fact]
        public void DeleteLogAndDiagnosticsFilesAndResetRemoveTheRegistrySettings()
        {
            const string flex = @"HKEY_LOCAL_MACHINE\SOFTWARE\FLEXlm License Manager";
            // Seeds the three license variables with a known value so each removal below can be
            // told apart; LM_LICENSE_FILE must survive the first reset.
            foreach (string name in new[] { "SLBSLS_LICENSE_FILE", "SLBFD_LICENSE_FILE", "LM_LICENSE_FILE" })
                Registry.SetValue(flex, name, "27000@old");
            using (var app = new App())
            using (var options = new AdvancedOptions(app.Config, app.Form, true, new System.Collections.Generic.List<LicenseFile>()))
            {
                options.Show();
                File.WriteAllText(app.Folder + "/diag1.txt", "");
                // Trimming deletes dbg.log in the test folder, and the diagnostics button removes
                // every diag*.txt there, including the one written just above.
                App.Call(options, "btnTrimLogFile_Click", options, EventArgs.Empty);
                App.Call(options, "btnrmdiagFile_Click", options, EventArgs.Empty);
                Assert.False(File.Exists(app.Folder + "/dbg.log"));
                Assert.Empty(Directory.GetFiles(app.Folder, "diag*.txt"));
                ((TextBox)App.Field(options, "tbdiagfilepath")).Text = app.Folder + "/missing";
                // Pointed at a missing folder, deletion fails and a dialog names that folder.
                App.Call(options, "btnrmdiagFile_Click", options, EventArgs.Empty);
                Assert.Contains("Unable to delete the diagnostic files in the following folder : " + app.Folder + "/missing", app.Dialogs.Last());

                App.Call(options, "btnRemoveEnv_Click", options, EventArgs.Empty);
                app.Answers.Enqueue("Yes");
                // With Yes the reset removes the SLBSLS and SLBFD values but keeps
                // LM_LICENSE_FILE; WaitFor polls for the removal instead of checking once.
                App.Call(options, "btnclrlicsettings_Click", options, EventArgs.Empty);
                Assert.True(App.WaitFor(() => Registry.GetValue(flex, "SLBSLS_LICENSE_FILE", null) == null, 5));
                Assert.Null(Registry.GetValue(flex, "SLBFD_LICENSE_FILE", null));
                Assert.Equal("27000@old", Registry.GetValue(flex, "LM_LICENSE_FILE", null));

                // The LM reset is refused with the disclaimer until the acknowledgement box is
                // ticked; only then, with Yes, is LM_LICENSE_FILE removed.
                App.Call(options, "btnlmclrlicsettings_Click", options, EventArgs.Empty);
                App.Pump(300);
                Assert.Contains("Please read the disclaimer", app.Dialogs.Last());
                ((CheckBox)App.Field(options, "rbunderderstandclrsetting")).Checked = true;
                app.Answers.Enqueue("Yes");
                App.Call(options, "btnlmclrlicsettings_Click", options, EventArgs.Empty);
                Assert.True(App.WaitFor(() => Registry.GetValue(flex, "LM_LICENSE_FILE", null) == null, 5));
            }
        }

        [Fact]
        public void HelpOpensTheUserGuideAndOnlineSupportThePublicPage()
        {
            using (var app = new App())
            {
                // The user guide must ship next to the executable as a real PDF, which starts with
                // the %PDF signature.
                Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(Application.StartupPath, "FennovikLicensingUserGuide.pdf")));
                app.Click("helpToolStripMenuItem1_Click");
                app.Click("onlineHelpToolStripMenuItem_Click");
                // Off the company domain the public page is opened; here no browser answers.
                Assert.Contains("Error launching web browser with URL http://support.example/", app.Messages);
            }
        }

        [Fact]
        public void EclipseLicensesAreListedAndPointedAtTheLocalServerOnStart()
        {
            // A fresh folder holds ecl/home for the batch file and a sibling lic:1 folder for the
            // license file.
            string ecl = Path.Combine(Machine.NewFolder(), "ecl", "home");
            Directory.CreateDirectory(ecl);
            // A ':' (a drive on Windows) is what tells findeclrc a license file from a server.
            Directory.CreateDirectory(Path.GetDirectoryName(ecl) + "/lic:1");
            string license = Machine.LicenseFile(Path.GetDirectoryName(ecl) + "/lic:1", "ecl.lic", "SERVER localhost ANY 27013", "VENDOR slbsls", "FEATURE Eclipse slbsls 1.0 permanent 1");
            // The batch file sets LM_LICENSE_FILE to the local license file followed by a remote
            // server, and its folder is put first on PATH with backslashes, so this copy is the
            // one found.
            File.WriteAllText(ecl + "/$eclrc.bat", "@echo off\r\nSET LM_LICENSE_FILE=" + license + ";27000@remote\r\n");
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", ecl.Replace('/', '\\') + ";" + path);
            try
            {
                using (var app = new App())
                {
                    Assert.Contains(license, app.Items("lbLicenseFiles"));
                    app.Answers.Enqueue("OK");
                    // Starting the service rewrites the batch entry: the license file path becomes
                    // 27013@localhost, the port and host of its SERVER line, and the list gains a
                    // trailing ';'.
                    app.Click("btnStartService_Click");
                    Assert.True(App.WaitFor(() => app.Messages.Contains("process started"), 30), app.Messages);
                    Assert.Contains("SET LM_LICENSE_FILE=27013@localhost;27000@remote;", File.ReadAllText(ecl + "/$eclrc.bat"));
                    app.Click("btnStopService_Click");
                    // Stopping reports the backup of the batch file; its path is the text after "
                    // : " on the one message line that names it, and that file must exist.
                    string backup = app.Messages.Split('\n').Single(l => l.Contains("The backup of this file is called : ")).Split(new[] { " : " }, StringSplitOptions.None)[1].Trim();
                    Assert.True(File.Exists(backup), backup);
                }
            }
            finally
            {
                // PATH is changed for the whole process, so it is restored even when an assertion
                // fails.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
