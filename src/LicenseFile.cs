/*
 * Holds one license file in memory as a list of physical lines: readLicFile loads them, check
 * validates the SERVER, VENDOR and FEATURE lines and edits ports in that list, and saveChanges
 * writes the list back only if an edit really changed it. entries rebuilds logical lines from the
 * current list on each call, so indices stay right after an earlier edit. Faults are reported by
 * throwing one of the exception classes declared after the class, so a caller learns only the
 * first, and edits made before a throw stay in memory unsaved.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using Configure_Fennovik_License_Server.Utilities;

namespace Configure_Fennovik_License_Server
{
    /// <summary>
    /// One FlexNet license file: its lines are held in memory between readLicFile and saveChanges,
    /// checked by checkFile and edited by the port, vendor port and options file calls. A line
    /// ending in '\' goes on in the next; '#' starts a comment.
    /// </summary>
    public class LicenseFile
    {
        /// <summary>The vendor daemons ConfigureServer knows.</summary>
        private static readonly string[] vendorDaemons = { "slbsls", "slbfd", "slbfd_bd", "lmgrd.velroren" };

        private readonly string path;
        /// <summary>
        /// When not empty, check writes this as the PORT= field of the VENDOR line.
        /// </summary>
        private readonly string vendorPort;
        /// <summary>
        /// If getPortNum returns null, check stores the file's port in it; otherwise check writes
        /// its number into every SERVER line.
        /// </summary>
        private readonly Port userport;
        private readonly Logger logger;
        private List<string> lines = new List<string>();
        /// <summary>
        /// The line ending readLicFile found, reused by saveChanges so the file keeps its style.
        /// </summary>
        private string newline = Environment.NewLine;
        private bool changed = false;

        /// <summary>A logical line: its first and last physical line and its fields.</summary>
        private class Entry
        {
            /// <summary>
            /// Indices into lines; First and Last differ when the line is continued with a
            /// backslash.
            /// </summary>
            public int First, Last;
            public List<string> Fields;
            public string Keyword { get { return Fields[0].ToUpperInvariant(); } }
        }

        internal LicenseFile(string path, string vendorPort, Port userport, Logger logger)
        {
            this.path = path;
            this.vendorPort = vendorPort;
            this.userport = userport;
            this.logger = logger;
        }

        public override string ToString()
        {
            return path;
        }

        public bool readLicFile(bool logErrors)
        {
            try
            {
                string text = File.ReadAllText(path);
                // One CRLF anywhere makes the whole file be written back with CRLF.
                newline = text.Contains("\r\n") ? "\r\n" : "\n";
                // A trailing newline leaves an empty last element, so joining on save restores it.
                lines = text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).ToList();
                changed = false;
                return true;
            }
            catch (Exception exc)
            {
                if (logErrors)
                {
                    logger.AppendLogEntry(LogMessageType.ERROR, "Cannot read the license file " + path + ": " + exc.Message);
                }
                return false;
            }
        }

        public void checkFile()
        {
            check(false);
        }

        public void checkFile_AND_hostID()
        {
            check(true);
        }

        private void check(bool hostID)
        {
            List<Entry> servers = entries("SERVER");
            if (servers.Count == 0)
            {
                throw new ServerLineIncorrect("The license file " + path + " has no SERVER line.");
            }
            int port;
            foreach (Entry server in servers)
            {
                // Fields are keyword, host, host id and an optional port; fewer than three means
                // the host or id is missing.
                if (server.Fields.Count < 3)
                {
                    throw new ServerLineIncorrect("A SERVER line of the license file " + path + " lacks the host or host id: " + string.Join(" ", server.Fields));
                }
                if (server.Fields.Count > 3 && !int.TryParse(server.Fields[3], out port))
                {
                    throw new ServerLineIncorrect("The port on a SERVER line of the license file " + path + " is not a number: " + string.Join(" ", server.Fields));
                }
            }
            // One and three SERVER lines pass; only exactly two is refused here.
            if (servers.Count == 2)
            {
                throw new TwoServerLinesException("The license file " + path + " has two SERVER lines: a license file names one server or a triad of three.");
            }

            List<Entry> vendors = entries("VENDOR", "DAEMON");
            if (vendors.Count > 1)
            {
                throw new MultipleLinesFound("The license file " + path + " has " + vendors.Count + " VENDOR lines: only one is allowed.");
            }
            // Field 1 of the VENDOR line is the daemon name; no VENDOR line, or one with only its
            // keyword, gives an empty name that the list check rejects, so vendors[0] below always
            // exists.
            string daemon = vendors.Count == 1 && vendors[0].Fields.Count > 1 ? vendors[0].Fields[1] : "";
            if (!vendorDaemons.Contains(daemon, StringComparer.OrdinalIgnoreCase))
            {
                throw new NonVELRORENDaemon("The license file " + path + (daemon == "" ? " has no VENDOR line." : " is for the vendor daemon " + daemon + ", which is not a Fennovik daemon."));
            }
            // From field 2 on only OPTIONS= and PORT= are allowed, except that field 2 may be any
            // value without '=': VENDOR slbsls path PORT=1 passes, VENDOR slbsls a b fails on b.
            for (int i = 2; i < vendors[0].Fields.Count; i++)
            {
                string field = vendors[0].Fields[i];
                if (!isKey(field, "OPTIONS=") && !isKey(field, "PORT=") && (i > 2 || field.Contains("=")))
                {
                    throw new UnknownElementOnVendorLine("The VENDOR line of the license file " + path + " holds an unknown element: " + field);
                }
            }

            if (userport.getPortNum() == null)
            {
                userport.setPortNum(servers[0].Fields.Count > 3 ? int.Parse(servers[0].Fields[3]) : 0);
            }
            else
            {
                string portNum = userport.getPortNum();
                // Last first: a continued line joined into one moves the lines after it.
                foreach (Entry server in Enumerable.Reverse(servers))
                {
                    // Keeps keyword, host and id, puts the user's port in place of the old one, or
                    // none for 0, and keeps the fields after it: SERVER h id 27000 with port 0
                    // becomes SERVER h id.
                    List<string> fields = server.Fields.Take(3).ToList();
                    if (portNum != "0")
                    {
                        fields.Add(portNum);
                    }
                    fields.AddRange(server.Fields.Skip(4));
                    replace(server, fields);
                }
            }

            if (!string.IsNullOrEmpty(vendorPort))
            {
                // Runs after the SERVER edits and looks the VENDOR line up again, so it uses the
                // indices those edits left.
                write_vendor_port(vendorPort);
            }

            // Only checkFile_AND_hostID asks for this; at least one SERVER line's id must pass
            // isThisMachine.
            if (hostID && !servers.Any(server => isThisMachine(server.Fields[2])))
            {
                throw new HostIDNotFound("No host id on the SERVER lines of the license file " + path + " belongs to this machine.");
            }

            List<Entry> features = entries("FEATURE", "INCREMENT");
            var expiredfeatures = new List<string>();
            var nearlyexpiredfeatures = new List<FeatureExpiry>();
            foreach (Entry feature in features)
            {
                // Field 4 of a FEATURE or INCREMENT line is its expiry, read as day, month name
                // and four-digit year in the invariant culture.
                DateTime expiry;
                // permanent, 0 and a year of 0 are no date and never expire.
                if (feature.Fields.Count < 5 || !DateTime.TryParseExact(feature.Fields[4], "d-MMM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out expiry))
                {
                    continue;
                }
                // Whole days from today: expiring today gives 0 and counts as nearly expired,
                // yesterday gives -1 and counts as expired, 31 days ahead is not listed.
                int daysleft = (expiry - DateTime.Today).Days;
                if (daysleft < 0)
                {
                    expiredfeatures.Add(feature.Fields[1]);
                }
                else if (daysleft <= 30)
                {
                    nearlyexpiredfeatures.Add(new FeatureExpiry(feature.Fields[1], daysleft));
                }
            }
            if (expiredfeatures.Count > 0 || nearlyexpiredfeatures.Count > 0)
            {
                // Thrown after every other check and edit, so a caller that catches it still holds
                // a file that passed the checks, with its port changes in memory.
                throw new ExpiredFeatures(expiredfeatures.Count + " of the " + features.Count + " features in the license file " + path + " have expired and " + nearlyexpiredfeatures.Count + " expire within 30 days.")
                {
                    totalfeatures = features.Count,
                    expiredfeatures = expiredfeatures,
                    nearlyexpiredfeatures = nearlyexpiredfeatures
                };
            }
        }

        /// <summary>
        /// A host id of this machine: one of its Ethernet addresses, ANY, DEMO, HOSTNAME= its name
        /// or INTERNET= one of its addresses. Other kinds (dongles, composite ids) cannot be read
        /// here and pass.
        /// </summary>
        private static bool isThisMachine(string hostID)
        {
            string id = hostID.Trim('"');
            if (id.Equals("ANY", StringComparison.OrdinalIgnoreCase) || id.Equals("DEMO", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            NetworkInterface[] cards = NetworkInterface.GetAllNetworkInterfaces();
            if (isKey(id, "HOSTNAME="))
            {
                // Substring(9) skips the nine characters of HOSTNAME=; INTERNET= below has the
                // same length.
                return id.Substring(9).Equals(Dns.GetHostName(), StringComparison.OrdinalIgnoreCase);
            }
            if (isKey(id, "INTERNET="))
            {
                return cards.SelectMany(card => card.GetIPProperties().UnicastAddresses).Any(ip => ip.Address.ToString() == id.Substring(9));
            }
            // Dashes, colons and dots are removed, so a separated Ethernet address becomes twelve
            // hex digits and is compared case-insensitively with each card's address.
            string hex = Regex.Replace(id, "[-:.]", "");
            if (Regex.IsMatch(hex, "^[0-9A-Fa-f]{12}$"))
            {
                return cards.Any(card => card.GetPhysicalAddress().ToString().Equals(hex, StringComparison.OrdinalIgnoreCase));
            }
            return true;
        }

        public void write_vendor_port(string port)
        {
            // An empty port removes the PORT= field instead of writing PORT= with no number.
            setVendorField("PORT=", port == "" ? "" : "PORT=" + port);
        }

        public void add_options_file(string optionsfile)
        {
            // A path with a space is quoted so that entries keeps it as one field.
            setVendorField("OPTIONS=", "OPTIONS=" + (optionsfile.Contains(" ") ? "\"" + optionsfile + "\"" : optionsfile));
        }

        public void remove_options_file()
        {
            setVendorField("OPTIONS=", "");
        }

        public OptionsFile OptionFileDetails
        {
            get
            {
                Entry vendor = entries("VENDOR", "DAEMON").FirstOrDefault();
                string options = vendor == null ? null : vendor.Fields.FirstOrDefault(f => isKey(f, "OPTIONS="));
                if (options == null)
                {
                    return new OptionsFile();
                }
                // OptionsFile gets the VENDOR line's first index, the path with OPTIONS= and
                // quotes removed, and the raw field; with no such field the default OptionsFile is
                // returned.
                return new OptionsFile(vendor.First, options.Substring(8).Trim('"'), options);
            }
        }

        /// <summary>
        /// Writes the lines back, with the file's own line endings, only when something changed.
        /// </summary>
        public void saveChanges()
        {
            if (changed)
            {
                File.WriteAllText(path, string.Join(newline, lines));
                changed = false;
            }
        }

        /// <summary>Replaces the VENDOR line's field of that key, adds it, or removes it when value is "".</summary>
        private void setVendorField(string key, string value)
        {
            Entry vendor = entries("VENDOR", "DAEMON").FirstOrDefault();
            if (vendor == null)
            {
                return;
            }
            List<string> fields = vendor.Fields.ToList();
            int index = fields.FindIndex(f => isKey(f, key));
            // Absent with a value appends it at the end, present with a value replaces it in
            // place, present with "" removes it, and absent with "" leaves the fields unchanged.
            if (index < 0 && value != "")
            {
                fields.Add(value);
            }
            else if (index >= 0 && value != "")
            {
                fields[index] = value;
            }
            else if (index >= 0)
            {
                fields.RemoveAt(index);
            }
            // replace rewrites lines only when the joined fields differ, so an unchanged VENDOR
            // line keeps its layout.
            replace(vendor, fields);
        }

        private static bool isKey(string field, string key)
        {
            return field.StartsWith(key, StringComparison.OrdinalIgnoreCase);
        }

        private List<Entry> entries(params string[] keywords)
        {
            var result = new List<Entry>();
            for (int i = 0; i < lines.Count; i++)
            {
                int first = i;
                string text = lines[i].TrimEnd();
                // A trailing backslash joins the next line with one space; a backslash on the last
                // line stays in the text.
                while (text.EndsWith("\\") && i + 1 < lines.Count)
                {
                    text = text.TrimEnd('\\') + " " + lines[++i].TrimEnd();
                }
                text = text.Trim();
                // A line is a comment only if its joined text starts with '#'; blank lines are
                // skipped.
                if (text.Length > 0 && !text.StartsWith("#"))
                {
                    // A field is a run of non-space characters and quoted parts, so OPTIONS="C:\My
                    // Files\x.opt" stays one field, quotes included.
                    var entry = new Entry { First = first, Last = i, Fields = Regex.Matches(text, "(?:[^\\s\"]+|\"[^\"]*\")+").Cast<Match>().Select(m => m.Value).ToList() };
                    // Keywords are compared upper-cased, so callers pass them in upper case, and
                    // vendor, Vendor and VENDOR all match VENDOR.
                    if (keywords.Contains(entry.Keyword))
                    {
                        result.Add(entry);
                    }
                }
            }
            return result;
        }

        private void replace(Entry entry, List<string> fields)
        {
            if (string.Join(" ", fields) != string.Join(" ", entry.Fields))
            {
                // The whole logical line, continuations included, becomes one physical line,
                // shifting every later index by Last minus First, which is why callers that
                // replace several entries go from last to first.
                lines.RemoveRange(entry.First, entry.Last - entry.First + 1);
                lines.Insert(entry.First, string.Join(" ", fields));
                changed = true;
            }
        }
    }

    public class FeatureExpiry
    {
        public string featurename;
        public int daysleft;

        public FeatureExpiry(string featurename, int daysleft)
        {
            this.featurename = featurename;
            this.daysleft = daysleft;
        }
    }

    public class ServerLineIncorrect : Exception
    {
        public ServerLineIncorrect(string message) : base(message) { }
    }

    public class TwoServerLinesException : Exception
    {
        public TwoServerLinesException(string message) : base(message) { }
    }

    public class MultipleLinesFound : Exception
    {
        public MultipleLinesFound(string message) : base(message) { }
    }

    public class NonVELRORENDaemon : Exception
    {
        public NonVELRORENDaemon(string message) : base(message) { }
    }

    public class UnknownElementOnVendorLine : Exception
    {
        public UnknownElementOnVendorLine(string message) : base(message) { }
    }

    public class HostIDNotFound : Exception
    {
        public HostIDNotFound(string message) : base(message) { }
    }

    public class ExpiredFeatures : Exception
    {
        /// <summary>
        /// Filled by check so a caller can name each feature; totalfeatures counts every FEATURE
        /// and INCREMENT line, dated or not.
        /// </summary>
        public List<string> expiredfeatures;
        public List<FeatureExpiry> nearlyexpiredfeatures;
        public int totalfeatures;

        public ExpiredFeatures(string message) : base(message) { }
    }
}
