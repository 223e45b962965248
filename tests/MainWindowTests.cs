/*
 * Checks the messages the main window logs when it loads, and how ConfigFileAccess treats an XML
 * settings file. A file without an XML declaration can still be read and written, and its existing
 * elements are kept. A malformed file makes the constructor throw XmlException and leaves the
 * file's text untouched.
 */
using System.IO;
using System.Xml;
using Configure_Fennovik_License_Server;
using Xunit;

namespace BeltaVio.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartLoadsAndLogsTheMachineSummary()
        {
            using (var app = new App())
            {
                Assert.Equal("Fennovik Licensing", app.Form.Text);
                Assert.Contains("The version of BeltaVio.exe is 1.0.0", app.Messages);
                // None of the tools the window looks for at startup may be reported missing.
                Assert.DoesNotContain("not found", app.Messages);
                Assert.Contains("The following operating system is installed", app.Messages);
                Assert.Contains("Network cards found on localhost", app.Messages);
                Assert.Contains("The SLBSLS_LICENSE_FILE user environment variable is not set", app.Messages);
            }
        }

        [Fact]
        public void SettingsWithoutADeclarationAreAddedToAndBrokenOnesAreKept()
        {
            string path = Machine.NewFolder() + "/Config.xml";
            File.WriteAllText(path, "<Properties><use_env>LM_LICENSE_FILE</use_env></Properties>");
            var config = new ConfigFileAccess(path);
            config.setAttribute(ConfigNames.vendor_port_number, "27050");
            Assert.Equal("27050", new ConfigFileAccess(path).getAttribute(ConfigNames.vendor_port_number));
            Assert.Equal("LM_LICENSE_FILE", new ConfigFileAccess(path).getAttribute(ConfigNames.use_env));

            // The closing Properties tag is left out, so the XML cannot be parsed.
            File.WriteAllText(path, "<Properties><use_env>LM_LICENSE_FILE</use_env>");
            Assert.Throws<XmlException>(() => new ConfigFileAccess(path));
            // The broken file must not be overwritten with fresh settings.
            Assert.Equal("<Properties><use_env>LM_LICENSE_FILE</use_env>", File.ReadAllText(path));
        }
    }
}
