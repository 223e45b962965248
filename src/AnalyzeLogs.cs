/*
 * Reads the debug log in the constructor, counting each event keyword per feature and collecting
 * problem lines, then builds one list of report lines. That list is shown in the read-only text
 * box and is also appended, entry by entry, to a Logger for the diagnostics folder, whose
 * WriteLogfile runs once after the last entry. A log that cannot be read still yields a report
 * holding its error and no counts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Configure_Fennovik_License_Server.Utilities;

namespace Configure_Fennovik_License_Server
{
    /// <summary>
    /// Counts, per feature, the OUT, IN, DENIED, UNSUPPORTED and EXPIRED lines of the FlexNet
    /// debug log, lists the lines that report a problem, and saves the same text as an analyze
    /// file in the diagnostics folder.
    /// </summary>
    public partial class AnalyzeLogs : Form
    {
        /// <summary>
        /// Column order of the report: every feature row gets one count per entry, in this order.
        /// </summary>
        private static readonly string[] events = { "OUT", "IN", "DENIED", "UNSUPPORTED", "EXPIRED" };

        public AnalyzeLogs(string debugLog, string diagnosticsFolder)
        {
            InitializeComponent();

            var report = new List<string> { "Analysis of the license log " + debugLog, "" };
            string[] lines;
            try
            {
                lines = File.ReadAllLines(debugLog);
            }
            catch (Exception exc)
            {
                lines = new string[0];
                report.Add("The license log cannot be read: " + exc.Message);
            }

            // e.g. 10:22:33 (slbsls) OUT: "feature" user@host
            var counts = new SortedDictionary<string, Dictionary<string, int>>();
            var problems = new List<string>();
            foreach (string line in lines)
            {
                // Group 1 is the event and group 2 the feature name without its opening quote, so
                // (slbsls) DENIED: "feat" user@host adds one DENIED for feat.
                Match match = Regex.Match(line, @"\([^)]*\) (OUT|IN|DENIED|UNSUPPORTED|EXPIRED): ""?([^""\s]+)");
                if (match.Success)
                {
                    string feature = match.Groups[2].Value;
                    if (!counts.ContainsKey(feature))
                    {
                        // A new feature starts with zero for all five events, so the row printed
                        // below can index every event without a missing key.
                        counts[feature] = events.ToDictionary(ev => ev, ev => 0);
                    }
                    counts[feature][match.Groups[1].Value]++;
                }
                // This test is separate from the count, so a DENIED line is both counted and
                // listed; ERROR and Cannot match case-sensitively anywhere in the line.
                if (Regex.IsMatch(line, @"\) (DENIED|UNSUPPORTED|EXPIRED):") || line.Contains("ERROR") || line.Contains("Cannot"))
                {
                    problems.Add(line);
                }
            }

            report.Add("Feature: " + string.Join(", ", events));
            foreach (var feature in counts)
            {
                // A feature seen once as DENIED prints as feat: 0, 0, 1, 0, 0.
                report.Add(feature.Key + ": " + string.Join(", ", events.Select(ev => feature.Value[ev])));
            }
            report.Add("");
            report.Add(problems.Count + " line(s) report a problem:");
            report.AddRange(problems);

            txtAnalysis.Lines = report.ToArray();

            Logger analysis = new Logger(diagnosticsFolder, "analyze");
            foreach (string line in report)
            {
                analysis.AppendLogEntry(LogMessageType.INFO, line);
            }
            analysis.WriteLogfile();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
