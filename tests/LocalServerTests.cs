/*
 * Drives the main window's license-server buttons as a user would, then checks the window's state,
 * the text of its dialogs and the debug log the server writes. The first test adds two license
 * files and starts the process, which leaves one combined file in the same folder. It then asks
 * for status, including a server that cannot be reached, appends a feature and restarts to force a
 * reread, and stops. Finally it opens a second App on the same folder to check that the combined
 * file was kept. The second test deletes a license file before starting and expects a failure
 * message and the reason in the log. Answers are queued before each click, because the App timer
 * answers modal dialogs in queue order.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BeltaVio.Tests
{
    public class LocalServerTests
    {
        /// <summary>
        /// An expiry a year ahead in d-MMM-yyyy form, so the Petrel feature is still valid on
        /// whatever day the test runs.
        /// </summary>
        static readonly string Later = DateTime.Today.AddYears(1).ToString("d-MMM-yyyy");

        [Fact]
        public void ProcessStartsShowsStatusRereadsAndStops()
        {
            // Declared outside the using so that the second App can be built from the first, and
            // the combined path checked after the first is disposed.
            App next;
            string combined;
            using (var app = new App())
            {
                // As Mono's file dialog gives them: '/' and capital letters, kept as they are.
                string folder = Path.Combine(app.Folder, "Lic");
                Directory.CreateDirectory(folder);
                // Both files name the same SERVER port 27011 and the same VENDOR, so the start can
                // merge them into one file.
                string[] licenses =
                {
                    Machine.LicenseFile(folder, "A.lic", "SERVER localhost ANY 27011", "VENDOR slbsls", "FEATURE Petrel slbsls 1.0 " + Later + " 4"),
                    Machine.LicenseFile(folder, "B.lic", "SERVER localhost ANY 27011", "VENDOR slbsls", "FEATURE Eclipse slbsls 1.0 permanent 1")
                };
                foreach (string license in licenses)
                {
                    // The path begins with "/", so App types it into the file dialog's name box
                    // and presses Open.
                    app.Answers.Enqueue(license);
                    app.Click("btnAddLicenseFile_Click");
                }
                Assert.Equal(licenses, app.Items("lbLicenseFiles"));

                // The start opens two dialogs in turn: the first gets Yes and the second OK; a
                // dialog with no answer left is simply closed.
                app.Answers.Enqueue("Yes");
                app.Answers.Enqueue("OK");
                app.Click("btnStartService_Click");
                // WaitFor gives up after 30 seconds and returns false; the message window's text
                // is the failure message, so a failed run shows what the window said.
                Assert.True(App.WaitFor(() => app.Messages.Contains("process started"), 30), app.Messages);
                Assert.True(app.Get<Button>("btnStopService").Enabled);
                // Single throws unless the two added files were replaced by exactly one entry.
                combined = app.Items("lbLicenseFiles").Single();
                Assert.Equal(folder, Path.GetDirectoryName(combined));
                Assert.StartsWith("Combined_Licenses_", Path.GetFileName(combined));

                // An address with no server behind it, so the status must report a connection
                // error alongside the local server's report.
                app.Get<ListBox>("lbLicensePaths").Items.Add("27001@elsewhere");
                app.Click("btnStatus_Click");
                // Status appears in a modal dialog that the App timer records; Last takes the
                // newest.
                string status = app.Dialogs.Last();
                Assert.Contains("slbsls: UP", status);
                Assert.Contains("Users of Petrel:  (Total of 4 licenses issued;  Total of 0 licenses in use)", status);
                Assert.Contains("Error getting status for 27001@elsewhere: Cannot connect to license server system", status);
                Assert.Contains("This license can be checked out", status);

                // Appending a feature and restarting must make lmgrd reread the file rather than
                // leave it as it was; the log line and the Techlog count prove it.
                File.AppendAllText(combined, "INCREMENT Techlog slbsls 1.0 permanent 2\n");
                app.Click("btnRestartService_Click");
                Assert.True(App.WaitFor(() => File.ReadAllText(app.Folder + "/dbg.log").Contains("(lmgrd) Rereading"), 10));
                app.Click("btnStatus_Click");
                Assert.Contains("Users of Techlog:  (Total of 2 licenses issued", app.Dialogs.Last());

                app.Click("btnStopService_Click");
                Assert.Contains("INFO: Process Stopped", app.Messages);
                Assert.True(app.Get<Button>("btnStartService").Enabled);
                // No slbsls process may outlive the stop.
                Assert.Empty(System.Diagnostics.Process.GetProcessesByName("slbsls"));
                string log = File.ReadAllText(app.Folder + "/dbg.log");
                Assert.Contains("(lmgrd) FlexNet Licensing (lmgrd stand-in) started", log);
                Assert.Contains("(slbsls) FEATURE Petrel version 1.0: 4 license(s)", log);
                app.Answers.Enqueue("OK");
                app.Click("advancedToolStripMenuItem_Click");
                Assert.True(app.Get<Button>("btnStartService").Enabled);
                // The OK handler saves the settings that the next App, built on the same folder,
                // reads back.
                app.Click("btnOk_Click");
                next = new App(app);
            }
            using (next)
            {
                Assert.Equal(new[] { combined }, next.Items("lbLicenseFiles"));
                // Only one answer is queued here; any further dialog is closed by App without a
                // button.
                next.Answers.Enqueue("OK");
                next.Click("btnStartService_Click");
                Assert.True(App.WaitFor(() => next.Messages.Contains("process started"), 30), next.Messages);
                next.Click("btnStopService_Click");
            }
        }

        [Fact]
        public void StartFailsWhenTheLicenseFileIsGoneAndTheLogSaysWhy()
        {
            using (var app = new App())
            {
                // Port 27014 differs from the other tests' ports, so servers left by one test
                // cannot answer for another.
                string license = Machine.LicenseFile(app.Folder, "gone.lic", "SERVER localhost ANY 27014", "VENDOR slbsls", "FEATURE Petrel slbsls 1.0 permanent 1");
                app.Answers.Enqueue(license);
                app.Click("btnAddLicenseFile_Click");
                // The list still names the file, but lmgrd finds nothing to read.
                File.Delete(license);
                app.Answers.Enqueue("OK");
                app.Answers.Enqueue("No");
                app.Click("btnStartService_Click");
                // A failed start takes longer to report, hence the 40-second wait.
                Assert.True(App.WaitFor(() => app.Messages.Contains("process failed to start"), 40), app.Messages);
                Assert.Contains("(lmgrd) Cannot read any license file", File.ReadAllText(app.Folder + "/dbg.log"));
                Assert.True(app.Get<Button>("btnStartService").Enabled);
            }
        }
    }
}
