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
                Assert.DoesNotContain("not found", app.Messages);
                Assert.Contains("The following operating system is installed", app.Messages);
                Assert.Contains("Network cards found on localhost", app.Messages);
                Assert.Contains("The SLBSLS_LICENSE_FILE user environment variable is not set", app.Messages);
            }
        }
    }
}
