using System;
using System.Windows.Forms;

namespace Configure_Fennovik_License_Server
{
    /// <summary>
    /// Shown before the license log analysis. Continue sets analyze_logs to "True", Cancel to
    /// "False"; with "Do not show this again" ticked, analyze_log_warning becomes "True".
    /// </summary>
    public partial class WarningBox : Form
    {
        private ConfigFileAccess userconfig;

        public WarningBox(ConfigFileAccess userconfig)
        {
            InitializeComponent();
            this.userconfig = userconfig;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            answer("True");
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            answer("False");
        }

        private void answer(string analyze)
        {
            userconfig.setAttribute(ConfigNames.analyze_logs, analyze);
            if (cbDoNotShow.Checked)
            {
                userconfig.setAttribute(ConfigNames.analyze_log_warning, "True");
            }
            Close();
        }
    }
}
