using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Configure_Fennovik_License_Server;
using Microsoft.Win32;
using Xunit;

namespace BeltaVio.Tests
{
    public class ServiceTests
    {
        const string FlexKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\FLEXlm License Manager\Fennovik License Server";

        [Fact]
        public void ServiceModeInstallsStartsStopsAndRemovesTheService()
        {
            using (var app = new App("use_service", "True"))
            {
                Assert.True(app.Get<CheckBox>("cbConfigureAsService").Checked);
                // A path as Windows gives it: AddAccessRulesForLicenseFiles cuts the name at the last '\'.
                string license = Machine.LicenseFile(app.Folder, "svc.lic", "SERVER localhost ANY 27012", "VENDOR slbsls", "FEATURE Petrel slbsls 1.0 permanent 3").Replace("/svc.lic", @"\svc.lic");
                app.Answers.Enqueue(license);
                app.Click("btnAddLicenseFile_Click");
                app.Click("btnApply_Click");

                using (var manage = new ManageFlex())
                {
                    manage.Show();
                    App.Pump(100);
                    var services = (ListBox)App.Field(manage, "lbFlexServices");
                    // Mono's registry gives subkey names in lower case.
                    services.SelectedItem = services.Items.Cast<string>().Single(n => n.Equals("Fennovik License Server", StringComparison.OrdinalIgnoreCase));
                    App.Call(manage, "btnDetails_Click", manage, EventArgs.Empty);
                    Assert.Contains("The following lmgrd is being used " + (string)Registry.GetValue(FlexKey, "Lmgrd", null), app.Dialogs.Last());
                }
                Assert.EndsWith(@"\lmgrd.exe", (string)Registry.GetValue(FlexKey, "Lmgrd", null));
                Assert.Equal(license.ToLower(), Registry.GetValue(FlexKey, "License", null));

                app.Click("btnStartService_Click");
                Assert.True(App.WaitFor(() => app.Messages.Contains("service started"), 30), app.Messages);
                app.Click("btnStopService_Click");
                Assert.Contains("INFO: Service stopped.", app.Messages);
                Assert.True(App.WaitFor(() => !System.Diagnostics.Process.GetProcessesByName("slbsls").Any(), 5));

                app.Get<CheckBox>("cbConfigureAsService").Checked = false;
                app.Click("cbConfigureAsService_Click");
                app.Click("btnApply_Click");
                using (var manage = new ManageFlex())
                {
                    manage.Show();
                    App.Pump(100);
                    Assert.Empty(((ListBox)App.Field(manage, "lbFlexServices")).Items);
                }
                Assert.Null(Registry.GetValue(FlexKey, "Lmgrd", null));
                Assert.Equal("False", app.Config.getAttribute(ConfigNames.use_service));
            }
        }
    }
}
