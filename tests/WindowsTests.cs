/*
 * Exercises the secondary windows on their own: ShowDiag's log analysis and status layout,
 * WarningBox, AnalyzeLogs on a missing file, FindText's search, CMInfo's machine summary and
 * AdvancedOptions' dongle time update. Dongles are files in the folder named by CODEMETER_DONGLES,
 * which WithDongles creates and points to. Tests reset that variable to null afterwards, so later
 * tests see no dongle runtime. Dialogs opened along the way are answered and recorded by the App
 * the test made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Configure_Fennovik_License_Server;
using Configure_Fennovik_License_Server.Utilities;
using Xunit;

namespace BeltaVio.Tests
{
    public class WindowsTests
    {
        [Fact]
        public void AnalyzeShowsTheWarningThenCountsFeaturesAndSavesTheReport()
        {
            using (var app = new App())
            {
                // Two OUT lines and one IN line for Petrel, one DENIED line for Techlog, and one
                // lmgrd error.
                File.WriteAllLines(app.Folder + "/dbg.log", new[]
                {
                    "10:22:33 (slbsls) OUT: \"Petrel\" ann@pc1", "10:22:34 (slbsls) OUT: \"Petrel\" bob@pc2", "10:30:00 (slbsls) IN: \"Petrel\" ann@pc1",
                    "10:31:00 (slbsls) DENIED: \"Techlog\" bob@pc2  (Licensed number of users already reached. (-4,342))",
                    "10:32:00 (lmgrd) Cannot open the license file"
                });
                using (var diag = new ShowDiag(app.Log, app.Config, "diagnostics"))
                {
                    diag.Show();
                    // Continue answers the warning that is shown before the analysis.
                    app.Answers.Enqueue("Continue");
                    App.Call(diag, "btnAnalyze_Click", diag, EventArgs.Empty);
                    App.Pump(100);
                }
                Assert.StartsWith("Analyze license log:", app.Dialogs[0]);
                string analysis = app.Dialogs[1];
                // By the log above, the first three counts follow OUT, IN and DENIED: Petrel has 2
                // OUT and 1 IN, and Techlog has 1 DENIED.
                Assert.Contains("Petrel: 2, 1, 0, 0, 0", analysis);
                Assert.Contains("Techlog: 0, 0, 1, 0, 0", analysis);
                // The problem lines are the DENIED line and the lmgrd error; "\r" is removed so
                // that the check holds for either line ending.
                Assert.Contains("2 line(s) report a problem:\n10:31:00 (slbsls) DENIED: \"Techlog\"", analysis.Replace("\r", ""));
                // Single requires exactly one report file in the folder.
                string report = Directory.GetFiles(app.Folder, "analyze*.txt").Single();
                Assert.Contains("INFO: Petrel: 2, 1, 0, 0, 0", File.ReadAllText(report));
                Assert.Equal("True", app.Config.getAttribute(ConfigNames.analyze_logs));
            }
        }

        [Fact]
        public void TheStatusWindowShowsFindCopyAndClose()
        {
            using (var app = new App())
            using (var status = new ShowDiag(app.Log, app.Config, "status"))
            {
                status.Show();
                App.Pump(100);
                var panel = (Panel)App.Field(status, "panel1");
                foreach (string name in new[] { "tbfind", "btnfind", "btnCopy", "btnOpenflexlog", "ExitButton" })
                    Assert.InRange(((Control)App.Field(status, name)).Bottom, 1, panel.Height);
            }
        }

        [Fact]
        public void TheWarningIsSkippedOnceToldAndCancelStopsTheAnalysis()
        {
            // With the warning marked as already told and analysis off, the Analyze click must
            // open no dialog at all.
            using (var app = new App("analyze_log_warning", "True", "analyze_logs", "False"))
            using (var diag = new ShowDiag(app.Log, app.Config, "diagnostics"))
            {
                diag.Show();
                App.Call(diag, "btnAnalyze_Click", diag, EventArgs.Empty);
                Assert.Empty(app.Dialogs);

                app.Config.setAttribute(ConfigNames.analyze_log_warning, "False");
                using (var warning = new WarningBox(app.Config))
                {
                    warning.Show();
                    ((CheckBox)App.Field(warning, "cbDoNotShow")).Checked = true;
                    // Cancel with "do not show" ticked keeps analysis off but records that the
                    // warning has been seen.
                    App.Call(warning, "btnCancel_Click", warning, EventArgs.Empty);
                }
                Assert.Equal("False", app.Config.getAttribute(ConfigNames.analyze_logs));
                Assert.Equal("True", app.Config.getAttribute(ConfigNames.analyze_log_warning));
            }
        }

        [Fact]
        public void AnUnreadableLogIsSaidInTheAnalysis()
        {
            string folder = Machine.NewFolder();
            // The log file is never created.
            using (var analysis = new AnalyzeLogs(folder + "/missing.log", folder))
                Assert.Contains("The license log cannot be read", ((TextBox)App.Field(analysis, "txtAnalysis")).Text);
        }

        [Fact]
        public void FindSelectsTheNextOccurrenceIgnoringCaseAndWraps()
        {
            using (var box = new TextBox { Text = "alpha Beta beta" })
            {
                // In "alpha Beta beta", "BETA" is found ignoring case at index 6; the next search
                // starts after the selection and finds 11, and the one after wraps back to 6.
                FindText.scrollToText(box, "BETA");
                Assert.Equal(6, box.SelectionStart);
                FindText.scrollToText(box, "beta");
                Assert.Equal(11, box.SelectionStart);
                FindText.scrollToText(box, "beta");
                Assert.Equal(6, box.SelectionStart);
                // An absent word and an empty one both leave the last selection, at 6 with length
                // 4, as it was.
                FindText.scrollToText(box, "gamma");
                FindText.scrollToText(box, "");
                Assert.Equal(6, box.SelectionStart);
                Assert.Equal(4, box.SelectionLength);
            }
        }

        static string WithDongles(params string[] names)
        {
            string folder = Machine.NewFolder();
            foreach (string name in names)
                File.WriteAllText(Path.Combine(folder, name), "2020-01-01T00:00:00");
            Environment.SetEnvironmentVariable("CODEMETER_DONGLES", folder);
            return folder;
        }

        [Fact]
        public void MachineInformationListsHostNetworkCardsAndDongles()
        {
            WithDongles("3-1234567", "130-7654321");
            using (var info = new CMInfo())
            {
                string text = ((TextBox)App.Field(info, "txtMachineInfo")).Text;
                Assert.Contains("Host name: " + Dns.GetHostName(), text);
                // The physical address of the first network card must appear in the summary.
                Assert.Contains(System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().First().GetPhysicalAddress().ToString(), text);
                Assert.Contains("3-1234567", text);
                Assert.Contains("130-7654321", text);
            }
            Environment.SetEnvironmentVariable("CODEMETER_DONGLES", null);
            using (var info = new CMInfo())
                Assert.Contains("CodeMeter runtime is not installed", ((TextBox)App.Field(info, "txtMachineInfo")).Text);
        }

        [Fact]
        public void UpdateDongleTimeWritesEachDongleFromALocalTimeServerOnly()
        {
            // Two time servers separated by ";"; the ".example" domain is reserved and never
            // resolves, so only localhost can answer.
            using (var app = new App("codemeter_time_server", "cmtime.example;localhost"))
            using (var options = new AdvancedOptions(app.Config, app.Form, true, new List<LicenseFile>()))
            {
                options.Show();
                string folder = WithDongles("3-1", "3-2");
                App.Call(options, "btnUpdateDongleTime_Click", options, EventArgs.Empty);
                // Each dongle file must now begin with today's UTC date in yyyy-MM-dd form.
                Assert.All(Directory.GetFiles(folder), f => Assert.StartsWith(DateTime.UtcNow.ToString("yyyy-MM-dd"), File.ReadAllText(f)));
                Assert.False(((Button)App.Field(options, "btnUpdateDongleTime")).Enabled);

                app.Config.setAttribute(ConfigNames.codemeter_time_server, "cmtime.example");
                // With only the unreachable server, the call still returns true, and a dialog
                // about the internet connection follows once events are pumped.
                Assert.True((bool)App.Call(options, "updatecmsticktime"));
                App.Pump(300);
                Assert.Contains("problem with your internet connection", app.Dialogs.Last());

                WithDongles();
                // An empty dongle folder makes the update return false.
                Assert.False((bool)App.Call(options, "updatecmsticktime"));
                Environment.SetEnvironmentVariable("CODEMETER_DONGLES", null);
                Assert.False((bool)App.Call(options, "codemeterRuntimeIsInstalled"));
            }
        }
    }
}
