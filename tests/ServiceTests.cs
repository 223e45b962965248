/*
 * Covers service mode. With use_service True, the main window installs a Windows service whose
 * values live under FlexKey, starts and stops it, and removes it when service mode is turned off.
 * The registry and services are those of the test machine that Machine sets up. The second test
 * plants and starts a service named "Other Flex", then checks that the window stops it and takes
 * over its license path. The third installs two services through installs.exe and removes them
 * from the ManageFlex window. Tests run one at a time, since they share slbsls processes and
 * registry keys.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using Configure_Fennovik_License_Server;
using Microsoft.Win32;
using Xunit;

namespace BeltaVio.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// The key from which the service's lmgrd path and license path are read back.
        /// </summary>
        const string FlexKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\FLEXlm License Manager\Fennovik License Server";
        /// <summary>
        /// The service name of the dongle detector; querying its status shows whether it is
        /// installed.
        /// </summary>
        const string Detector = "VELROREN Dongle detection";

        [Fact]
        public void ServiceModeInstallsStartsStopsAndRemovesTheService()
        {
            // Settings come as name/value pairs parsed into ConfigNames, so use_service is True
            // before the window loads.
            using (var app = new App("use_service", "True"))
            {
                Assert.True(app.Get<CheckBox>("cbConfigureAsService").Checked);
                string license = Machine.LicenseFile(app.Folder, "svc.lic", "SERVER localhost ANY 27012", "VENDOR slbsls", "FEATURE Petrel slbsls 1.0 permanent 3");
                app.Answers.Enqueue(license);
                app.Click("btnAddLicenseFile_Click");
                // Apply installs the service and writes the registry values that ManageFlex and
                // the asserts below read.
                app.Click("btnApply_Click");

                using (var manage = new ManageFlex())
                {
                    manage.Show();
                    App.Pump(100);
                    var services = (ListBox)App.Field(manage, "lbFlexServices");
                    // Details with nothing selected must answer with a dialog, not an exception.
                    App.Call(manage, "btnDetails_Click", manage, EventArgs.Empty);
                    Assert.Contains("No Service has been selected", app.Dialogs.Last());
                    // Mono's registry gives subkey names in lower case.
                    services.SelectedItem = services.Items.Cast<string>().Single(n => n.Equals("Fennovik License Server", StringComparison.OrdinalIgnoreCase));
                    App.Call(manage, "btnDetails_Click", manage, EventArgs.Empty);
                    Assert.Contains("The following lmgrd is being used " + (string)Registry.GetValue(FlexKey, "Lmgrd", null), app.Dialogs.Last());
                }
                Assert.EndsWith(@"\lmgrd.exe", (string)Registry.GetValue(FlexKey, "Lmgrd", null));
                // The single added path is stored as it is, with no separator appended.
                Assert.Equal(license, Registry.GetValue(FlexKey, "License", null));

                app.Click("btnStartService_Click");
                Assert.True(App.WaitFor(() => app.Messages.Contains("service started"), 30), app.Messages);
                // A next start finds the service running as its own, not as another one to stop.
                using (var next = new App(app))
                {
                    // The second App shares the folder and settings and must open no dialog at
                    // all, neither asking to stop the running service nor reporting an error.
                    Assert.Empty(next.Dialogs);
                    Assert.Contains("Fennovik License Server Is running on the machine", next.Messages);
                }

                // The dongle detector: installed as a service, it has the server reread when a dongle comes.
                string dongles = Machine.NewFolder();
                // The detector reads dongles as files in this folder; each new file stands for a
                // plugged-in dongle.
                Environment.SetEnvironmentVariable("CODEMETER_DONGLES", dongles);
                using (var options = new AdvancedOptions(app.Config, app.Form, false, null))
                {
                    options.Show();
                    App.Pump(100);
                    ((CheckBox)App.Field(options, "cbInstallCodemeterDetector")).Checked = true;
                    Assert.Equal(ServiceControllerStatus.Running, new ServiceController(Detector).Status);
                    // A dongle plugged in before the detector has first looked is not news to it: plug in another.
                    bool reread = false;
                    // Up to five new dongle files, each given 3 seconds, so the loop gives up
                    // after about 15 seconds.
                    for (int serial = 1; serial <= 5 && !reread; serial++)
                    {
                        File.WriteAllText(Path.Combine(dongles, "3-" + serial), "");
                        reread = App.WaitFor(() => File.ReadAllText(app.Folder + "/dbg.log").Contains("(lmgrd) Rereading"), 3);
                    }
                    Assert.True(reread);
                }
                // Cleared so that later tests see no dongles.
                Environment.SetEnvironmentVariable("CODEMETER_DONGLES", null);
                app.Click("btnStopService_Click");
                Assert.Contains("INFO: Service stopped.", app.Messages);
                // Stopping the service returns before slbsls exits, so the test waits up to 5
                // seconds for it.
                Assert.True(App.WaitFor(() => !System.Diagnostics.Process.GetProcessesByName("slbsls").Any(), 5));

                app.Get<CheckBox>("cbConfigureAsService").Checked = false;
                // Setting Checked does not run the handler; the handler is called afterwards so
                // that it sees the new state.
                app.Click("cbConfigureAsService_Click");
                app.Click("btnApply_Click");
                using (var manage = new ManageFlex())
                {
                    manage.Show();
                    App.Pump(100);
                    // Compared ignoring case, since Mono's registry lower-cases subkey names.
                    Assert.DoesNotContain("fennovik license server", ((ListBox)App.Field(manage, "lbFlexServices")).Items.Cast<string>(), StringComparer.OrdinalIgnoreCase);
                }
                Assert.Null(Registry.GetValue(FlexKey, "Lmgrd", null));
                Assert.Equal("False", app.Config.getAttribute(ConfigNames.use_service));
                // Status throws InvalidOperationException for a service that does not exist, which
                // shows the detector was uninstalled together with the server.
                Assert.Throws<InvalidOperationException>(() => new ServiceController(Detector).Status);
            }
        }

        [Fact]
        public void AnotherRunningServiceIsStoppedAtStartAndItsLicenseFilesTakenOver()
        {
            const string other = @"HKEY_LOCAL_MACHINE\SOFTWARE\FLEXlm License Manager\Other Flex";
            const string otherService = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\Other Flex";
            string folder = Machine.NewFolder();
            string license = Machine.LicenseFile(folder, "other.lic", "SERVER localhost ANY 27013", "VENDOR slbsls", "FEATURE Petrel slbsls 1.0 permanent 3");
            // The trailing ";" must not reach the license list, which expects the bare path.
            Registry.SetValue(other, "License", license + ";");
            Registry.SetValue(other, "LMGRD_LOG_FILE", folder + "/other.log");
            // ImagePath points at lmgrd in StartupPath, so starting the service runs lmgrd, which
            // then starts slbsls.
            Registry.SetValue(otherService, "ImagePath", Path.Combine(Application.StartupPath, "lmgrd.exe"));
            new ServiceController("Other Flex").Start();
            Assert.True(App.WaitFor(() => Process.GetProcessesByName("slbsls").Any(), 10));
            // The Yes answers the dialog that Load opens, agreeing to stop the other service.
            using (var app = new App(new[] { "Yes" }, new string[0]))
            {
                // The name is in lower case because it comes from Mono's registry.
                Assert.Contains("Existing Fennovik license service detected: other flex.", app.Dialogs[0]);
                Assert.Equal(ServiceControllerStatus.Stopped, new ServiceController("Other Flex").Status);
                Assert.Equal(new[] { license }, app.Items("lbLicenseFiles"));
            }
            // Both keys are deleted so that the service does not show up in later tests; slbsls
            // then has 5 seconds to exit.
            Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\FLEXlm License Manager\Other Flex");
            Registry.LocalMachine.DeleteSubKey(@"SYSTEM\CurrentControlSet\Services\Other Flex");
            Assert.True(App.WaitFor(() => !Process.GetProcessesByName("slbsls").Any(), 5));
        }

        [Fact]
        public void ManageFlexServicesRemovesAServiceAndListsTheRest()
        {
            using (var app = new App())
            {
                foreach (string name in new[] { "Flex One", "Flex Two" })
                    Process.Start(new ProcessStartInfo(Path.Combine(Application.StartupPath, "installs.exe"), "-e \"" + Application.StartupPath + "\\lmgrd.exe\" -n \"" + name + "\"") { UseShellExecute = false }).WaitForExit();
                using (var manage = new ManageFlex())
                {
                    manage.Show();
                    App.Pump(100);
                    var services = (ListBox)App.Field(manage, "lbFlexServices");
                    services.SelectedItem = services.Items.Cast<string>().Single(n => n.Equals("Flex One", StringComparison.OrdinalIgnoreCase));
                    App.Call(manage, "btnRemove_Click", manage, EventArgs.Empty);
                }
                // A fresh ManageFlex window reads the service list again.
                using (var manage = new ManageFlex())
                {
                    manage.Show();
                    App.Pump(100);
                    var services = ((ListBox)App.Field(manage, "lbFlexServices")).Items.Cast<string>().Select(n => n.ToLower()).ToList();
                    Assert.DoesNotContain("flex one", services);
                    Assert.Contains("flex two", services);
                    // With its settings key gone, the service cannot be reported: the remove says so.
                    var list = (ListBox)App.Field(manage, "lbFlexServices");
                    list.SelectedIndex = services.IndexOf("flex two");
                    // Deletes the selected service's settings key from its parent key, so the
                    // remove that follows cannot report the service.
                    Registry.LocalMachine.OpenSubKey(@"SOFTWARE\FLEXlm License Manager", true).DeleteSubKey((string)list.SelectedItem);
                    App.Call(manage, "btnRemove_Click", manage, EventArgs.Empty);
                    Assert.Contains("Unable to remove the selected service", app.Dialogs.Last());
                }
            }
        }
    }
}
