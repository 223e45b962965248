/*
 * Tests reading, checking and rewriting FlexNet license files, both through the main window and
 * through LicenseFile directly. The window tests write a file with Machine.LicenseFile, queue its
 * path as the reply to the file dialog and press Add. They then look at the listed files, the
 * server list, the port box and the messages. The direct tests read a file with readLicFile and
 * call checkFile, which reports each fault by throwing its own exception whose message names the
 * file; saveChanges then writes the file back. Dates are computed from today, so the expiry checks
 * stay relative.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Configure_Fennovik_License_Server;
using Configure_Fennovik_License_Server.Utilities;
using Xunit;

namespace BeltaVio.Tests
{
    public class LicenseFileTests
    {
        /// <summary>
        /// Dates in the d-MMM-yyyy form of license files: one a year ahead, so features stay valid,
        /// and one three days back, so they have expired.
        /// </summary>
        static readonly string Later = DateTime.Today.AddYears(1).ToString("d-MMM-yyyy");
        static readonly string Past = DateTime.Today.AddDays(-3).ToString("d-MMM-yyyy");

        static string Good(string folder, string name = "good.lic")
        {
            // A valid file for port 27005 with one feature good for a year; most tests start from
            // it.
            return Machine.LicenseFile(folder, name, "SERVER localhost ANY 27005", "VENDOR slbsls", "FEATURE Petrel slbsls 1.0 " + Later + " 4 SIGN=0");
        }

        static string Add(App app, string path)
        {
            // The path is queued before the click because Add opens a file dialog that takes its
            // reply from the queue.
            app.Answers.Enqueue(path);
            app.Click("btnAddLicenseFile_Click");
            return path;
        }

        [Fact]
        public void AddingAGoodFileListsItAndALocalServerAndABadOneIsRefused()
        {
            using (var app = new App())
            {
                string good = Add(app, Good(app.Folder));
                // Two SERVER lines make this file invalid, so only the good file is listed, and
                // its SERVER line supplies both 27005@localhost and the port box.
                string bad = Add(app, Machine.LicenseFile(app.Folder, "bad.lic", "SERVER localhost ANY 27000", "SERVER other ANY 27000", "VENDOR slbsls"));

                Assert.Equal(new[] { good }, app.Items("lbLicenseFiles"));
                Assert.Contains("27005@localhost", app.Items("lbLicensePaths"));
                Assert.Equal("27005", app.Get<TextBox>("tbPortNum").Text);
                Assert.Contains("ERROR: Problem adding license file " + bad, app.Messages);
                Assert.Contains("two SERVER lines", app.Messages);
            }
        }

        [Fact]
        public void ExpiredFeaturesRefuseAFileOnlyWhenAllHaveExpired()
        {
            using (var app = new App())
            {
                string allExpired = Add(app, Machine.LicenseFile(app.Folder, "old.lic", "SERVER localhost ANY", "VENDOR slbsls", "FEATURE Old slbsls 1.0 " + Past + " 1"));
                // Only Old has expired here: Soon is ten days off, written in upper case with a
                // two-digit day, and Forever is permanent, so the file is accepted with two
                // warnings.
                string someExpired = Add(app, Machine.LicenseFile(app.Folder, "some.lic", "SERVER localhost ANY", "VENDOR slbsls",
                    "FEATURE Old slbsls 1.0 " + Past + " 1", "INCREMENT Soon slbsls 1.0 " + DateTime.Today.AddDays(10).ToString("dd-MMM-yyyy").ToUpper() + " 1", "FEATURE Forever slbsls 1.0 permanent 1"));

                Assert.Equal(new[] { someExpired }, app.Items("lbLicenseFiles"));
                Assert.Contains("Problem adding license file " + allExpired + ". All features have expired.", app.Messages);
                Assert.Contains("WARNING: The following feature has expired Old", app.Messages);
                Assert.Contains("WARNING: The following feature Soon will expire in 10 days", app.Messages);
                // With no port on the SERVER line, the server entry is just @localhost and the
                // port box shows Automatic.
                Assert.Contains("@localhost", app.Items("lbLicensePaths"));
                Assert.Equal("Automatic", app.Get<TextBox>("tbPortNum").Text);
            }
        }

        [Fact]
        public void ApplyWithANewPortRewritesTheServerLines()
        {
            using (var app = new App())
            {
                // The first SERVER line runs on through a backslash to the port line; Apply joins
                // it into one line, gives all three SERVER lines port 27010 and keeps HEARTBEAT=1.
                string path = Add(app, Machine.LicenseFile(app.Folder, "triad.lic", "SERVER localhost ANY \\", "  27005", "SERVER b ANY 27005", "SERVER c ANY 27005 HEARTBEAT=1", "VENDOR slbsls"));
                app.Get<TextBox>("tbPortNum").Text = "27010";
                app.Click("btnApply_Click");

                Assert.Equal(new[] { "SERVER localhost ANY 27010", "SERVER b ANY 27010", "SERVER c ANY 27010 HEARTBEAT=1", "VENDOR slbsls" }, File.ReadAllLines(path));
                Assert.Contains("27010@localhost", app.Items("lbLicensePaths"));
                Assert.Equal(new[] { path }, app.Items("lbLicenseFiles"));
            }
        }

        [Fact]
        public void FolderModeAddsNothingWhenOkIsPressedWithNoFolderChosen()
        {
            // With folder-based license locations, an OK without a chosen folder adds nothing and
            // leaves the service unable to start.
            using (var app = new App("file_location_type", "folder"))
            {
                app.Answers.Enqueue("OK");
                app.Click("btnAddLicenseFile_Click");
                Assert.Empty(app.Items("lbLicenseFiles"));
                Assert.False(app.Get<Button>("btnStartService").Enabled);
            }
        }

        /// <summary>
        /// 1024 is the highest refused port by this test's name, and a non-numeric value is refused
        /// the same way; in both cases the box goes back to 27005 and the file keeps its port.
        /// </summary>
        [Theory]
        [InlineData("1024")]
        [InlineData("port")]
        public void ApplyRefusesAPortOf1024OrLowerOrNotANumber(string port)
        {
            using (var app = new App())
            {
                string path = Add(app, Good(app.Folder));
                app.Get<TextBox>("tbPortNum").Text = port;
                app.Click("btnApply_Click");

                Assert.Equal("27005", app.Get<TextBox>("tbPortNum").Text);
                Assert.Contains("SERVER localhost ANY 27005", File.ReadAllText(path));
                Assert.Contains("The Port number", app.Dialogs.Last());
            }
        }

        [Fact]
        public void AdvancedOptionsWritesTheVendorPortAndAddsAndRemovesAnOptionsFile()
        {
            using (var app = new App())
            {
                string path = Add(app, Good(app.Folder));
                // The dialog gets the window's own list of loaded license files, so its changes
                // reach the good.lic added above.
                using (var options = new AdvancedOptions(app.Config, app.Form, true, app.Get<System.Collections.Generic.List<LicenseFile>>("listoflicensefiles")))
                {
                    options.Show();
                    App.Pump(100);
                    // The options file name has a space; its path is written to the VENDOR line in
                    // quotes and shown in the dialog.
                    File.WriteAllText(Path.Combine(app.Folder, "my options.opt"), "INCLUDE Petrel USER me\n");
                    app.Answers.Enqueue(Path.Combine(app.Folder, "my options.opt"));
                    App.Call(options, "btnAddOptionFile_Click", options, EventArgs.Empty);
                    Assert.Contains("VENDOR slbsls OPTIONS=\"" + Path.Combine(app.Folder, "my options.opt") + "\"", File.ReadAllText(path));
                    Assert.Equal(Path.Combine(app.Folder, "my options.opt"), ((TextBox)App.Field(options, "tBoptionfilepath")).Text);

                    // Removing the options file, then saving the vendor port " 27100 ", leaves the
                    // VENDOR line with PORT=27100 only, trimmed in both the file and the
                    // configuration.
                    App.Call(options, "btnRemoveOptionFile_Click", options, EventArgs.Empty);
                    ((TextBox)App.Field(options, "vendor_port_textbox")).Text = " 27100 ";
                    App.Call(options, "btnOk_Click", options, EventArgs.Empty);
                }
                Assert.Contains("VENDOR slbsls PORT=27100" + "\n", File.ReadAllText(path));
                Assert.Equal("27100", app.Config.getAttribute(ConfigNames.vendor_port_number));
            }
        }

        /// <summary>
        /// Reads a file with no port of its own to apply, failing the test if it cannot be read;
        /// callers then run the check they want.
        /// </summary>
        static LicenseFile Read(App app, string path, Port port = null)
        {
            var file = new LicenseFile(path, "", port ?? new Port(app.Form), app.Log);
            Assert.True(file.readLicFile(true));
            return file;
        }

        /// <summary>
        /// One fault per row: no SERVER line, a SERVER line without host ID, a non-numeric port,
        /// two SERVER lines, a DAEMON line beside VENDOR, no vendor or another one, and an unknown
        /// keyword or an extra word after the VENDOR path.
        /// </summary>
        [Theory]
        [InlineData(typeof(ServerLineIncorrect), "VENDOR slbsls")]
        [InlineData(typeof(ServerLineIncorrect), "SERVER localhost", "VENDOR slbsls")]
        [InlineData(typeof(ServerLineIncorrect), "SERVER localhost ANY port", "VENDOR slbsls")]
        [InlineData(typeof(TwoServerLinesException), "SERVER a ANY", "SERVER b ANY", "VENDOR slbsls")]
        [InlineData(typeof(MultipleLinesFound), "SERVER a ANY", "VENDOR slbsls", "DAEMON slbfd")]
        [InlineData(typeof(NonVELRORENDaemon), "SERVER a ANY")]
        [InlineData(typeof(NonVELRORENDaemon), "SERVER a ANY", "VENDOR adskflex")]
        [InlineData(typeof(UnknownElementOnVendorLine), "SERVER a ANY", "VENDOR slbsls /opt/slbsls TIMEOUT=5")]
        [InlineData(typeof(UnknownElementOnVendorLine), "SERVER a ANY", "VENDOR slbsls /opt/slbsls extra")]
        public void CheckFileRefusesEachKindOfFaultNamingTheFile(Type fault, params string[] lines)
        {
            using (var app = new App())
            {
                string path = Machine.LicenseFile(app.Folder, "f.lic", lines);
                Exception thrown = Assert.Throws(fault, () => Read(app, path).checkFile());
                Assert.Contains(path, thrown.Message);
            }
        }

        [Fact]
        public void CheckFileReadsContinuedLinesCommentsAndAnyCaseAndKeepsLineEndings()
        {
            using (var app = new App())
            {
                string path = Path.Combine(app.Folder, "crlf.lic");
                // The commented SERVER line is skipped, the real one runs over two lines, keywords
                // are in mixed case and the daemon path is quoted because it has a space.
                File.WriteAllText(path, "# SERVER commented out\r\nSERVER localhost \\\r\n  ANY\r\nvendor SLBSLS \"/opt/slb sls\" options=a.opt Port=1\r\n");
                LicenseFile file = new LicenseFile(path, "27200", new Port(app.Form), app.Log);
                Assert.True(file.readLicFile(true));
                file.checkFile();
                // Only the port changes: Port=1 becomes PORT=27200 from the constructor's
                // argument, and each CRLF and the rest of the VENDOR line stay as they were.
                file.saveChanges();
                Assert.Equal("# SERVER commented out\r\nSERVER localhost \\\r\n  ANY\r\nvendor SLBSLS \"/opt/slb sls\" options=a.opt PORT=27200\r\n", File.ReadAllText(path));
                Assert.Equal(new OptionsFile(3, "a.opt", "options=a.opt").optionsstring, file.OptionFileDetails.optionsstring);
                Assert.Equal(3, file.OptionFileDetails.linepos);
            }
        }

        [Fact]
        public void ExpiryListsCountExpiredAndNearlyExpiredFeatures()
        {
            using (var app = new App())
            {
                // Six features: A and F, the INCREMENT, expired three days ago, B expires today in
                // lower case, C in 31 days, and D and E carry expiry values that are neither
                // expired nor near.
                string path = Machine.LicenseFile(app.Folder, "f.lic", "SERVER a ANY", "VENDOR slbsls", "FEATURE A slbsls 1 " + Past + " 1",
                    "FEATURE B slbsls 1 " + DateTime.Today.ToString("d-MMM-yyyy").ToLower() + " 1", "FEATURE C slbsls 1 " + DateTime.Today.AddDays(31).ToString("d-MMM-yyyy") + " 1",
                    "FEATURE D slbsls 1 0 1", "FEATURE E slbsls 1 1-jan-0 1", "INCREMENT F slbsls 1 " + Past + " 1");
                var expired = Assert.Throws<ExpiredFeatures>(() => Read(app, path).checkFile());
                Assert.Equal(new[] { "A", "F" }, expired.expiredfeatures);
                // B alone is nearly expired, with 0 days left, so 31 days out is not counted as
                // near, while all six features count in the total.
                Assert.Equal("B:0", string.Join(",", expired.nearlyexpiredfeatures.Select(f => f.featurename + ":" + f.daysleft)));
                Assert.Equal(6, expired.totalfeatures);
            }
        }

        [Fact]
        public void HostIdCheckAcceptsOnlyIdsOfThisMachine()
        {
            using (var app = new App())
            {
                // Takes the MAC of the first interface with a 12-digit address; the hyphen after
                // two digits and the lower case expect the check to ignore that formatting.
                string mac = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Select(n => n.GetPhysicalAddress().ToString()).First(a => a.Length == 12);
                string ours = mac.Insert(2, "-").ToLower();
                string hostname = "HOSTNAME=" + System.Net.Dns.GetHostName();
                // Each of these IDs names this machine or any machine, so the check must pass;
                // FLEXID is expected to pass as well.
                foreach (string id in new[] { ours, "ANY", hostname, "INTERNET=127.0.0.1", "FLEXID=9-12345678" })
                    Read(app, Machine.LicenseFile(app.Folder, "f.lic", "SERVER localhost " + id, "VENDOR slbsls")).checkFile_AND_hostID();
                // A MAC, host name or address of another machine must throw HostIDNotFound.
                foreach (string id in new[] { "0123456789AB", "HOSTNAME=elsewhere", "INTERNET=10.1.2.3" })
                    Assert.Throws<HostIDNotFound>(() => Read(app, Machine.LicenseFile(app.Folder, "f.lic", "SERVER localhost " + id, "VENDOR slbsls")).checkFile_AND_hostID());
            }
        }

        [Fact]
        public void AnUnchangedFileIsNotWrittenAndAnUnreadableOneIsLogged()
        {
            using (var app = new App())
            {
                string path = Good(app.Folder);
                var port = new Port(app.Form);
                // The port already matches the file and the write time is pinned, so an unchanged
                // write time after saveChanges shows the file was not rewritten.
                port.setPortNum(27005);
                File.SetLastWriteTime(path, new DateTime(2020, 1, 1));
                LicenseFile file = Read(app, path, port);
                file.checkFile();
                file.saveChanges();
                Assert.Equal(new DateTime(2020, 1, 1), File.GetLastWriteTime(path));

                // A missing file makes readLicFile return false and log an error naming the path.
                Assert.False(new LicenseFile(path + ".missing", "", port, app.Log).readLicFile(true));
                Assert.Contains("ERROR: Cannot read the license file " + path + ".missing", app.Messages);
            }
        }
    }
}
