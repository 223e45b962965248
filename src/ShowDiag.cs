/*
 * Shows a logger's messages as read-only text, with search, copy, and a button that opens the
 * configured debug log file. The constructor takes a snapshot of the entries, one line per entry,
 * and uses windowBehaviour to set the title. Only diagnostics mode shows the Analyze button, which
 * may first show a warning box and then an analysis window built from configured paths.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Linq;

using Configure_Fennovik_License_Server.Properties;
using Configure_Fennovik_License_Server.Utilities;



namespace Configure_Fennovik_License_Server
{
    public partial class ShowDiag : Form
    {
        private ConfigFileAccess userconfig;
        
        internal ShowDiag(Logger logger, ConfigFileAccess userconfig, string windowBehaviour)
        {
            InitializeComponent();

            // Any other value keeps the designer title Status and leaves Analyze hidden.
            if (windowBehaviour == "diagnostics")
            {
                this.Text = "Diagnostics";
                btnAnalyze.Visible = true;
            }
            else if (windowBehaviour == "analyze")
            {
                this.Text = "Analyze FlexNet logs";
            }


            this.userconfig = userconfig;
            diagInfoText.Lines = logger.LogEntries.Select(e => e.LogFileMessage).ToArray();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Copy all text to clipboard.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetDataObject(this.diagInfoText.Text);
        }

        /// <summary>
        /// Open debug log.
        /// </summary>
        private void btnOpenflexlog_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the file with its associated program; any failure shows an information
                // box.
                Process.Start(userconfig.getAttribute(ConfigNames.dbg_file_name));
            }
            catch (Exception) { MessageBox.Show("Cannot launch default editor.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }
        
        private void btnfind_Click(object sender, EventArgs e)
        {
            FindText.scrollToText(diagInfoText, tbfind.Text);
        }

        private void tbfind_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter without modifiers runs the search, and suppressing the key press stops it from
            // reaching the text box.
            if(e.KeyCode == Keys.Return && e.Modifiers == 0)
            {
                btnfind_Click(sender, e);
                e.SuppressKeyPress = true;
            }
        }

        private void btnAnalyze_Click(object sender, EventArgs e)
        {
            // Settings are compared as exact strings, so only False shows the warning and only
            // True opens the analysis.
            if (userconfig.getAttribute(ConfigNames.analyze_log_warning) == "False")
            {
                WarningBox wn = new WarningBox(userconfig);
                wn.ShowDialog();
            }
            try
            {
                if (userconfig.getAttribute(ConfigNames.analyze_logs) == "True")
                {
                    AnalyzeLogs al = new AnalyzeLogs(userconfig.getAttribute(ConfigNames.dbg_file_name), userconfig.getAttribute(ConfigNames.diag_file_loc));
                    al.ShowDialog();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
    }
}
