// Shared by the stand-ins for FlexNet's lmgrd and lmutil: reading license files, writing
// FlexNet-style debug log lines and the line protocol between lmutil and lmgrd.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace FlexStandIn
{
    class Feature
    {
        public string Name, Version, Expiry;
        public int Count;

        public bool Expired
        {
            get
            {
                // permanent, 0 and a year of 0 are no date and never expire.
                DateTime date;
                return DateTime.TryParseExact(Expiry, "d-MMM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) && date < DateTime.Today;
            }
        }
    }

    class Licenses
    {
        /// <summary>
        /// Only the first VENDOR or DAEMON line sets this, unlike FlexNet, where one license file
        /// may name several vendor daemons.
        /// </summary>
        public string Daemon = "";
        public int Port;
        public List<string> Hosts = new List<string>();
        public List<Feature> Features = new List<Feature>();

        /// <summary>The license files of a ';'-joined list of files and folders (a folder's *.lic).</summary>
        public static List<string> Files(string spec)
        {
            var files = new List<string>();
            foreach (string entry in spec.Split(';').Select(s => s.Trim().Trim('"')).Where(s => s.Length > 0))
            {
                if (Directory.Exists(entry))
                    files.AddRange(Directory.GetFiles(entry, "*.lic"));
                else
                    files.Add(entry);
            }
            return files;
        }

        public static Licenses Read(IEnumerable<string> files)
        {
            var result = new Licenses();
            foreach (string file in files)
            {
                if (!File.Exists(file))
                    continue;
                string text = File.ReadAllText(file).Replace("\\\r\n", " ").Replace("\\\n", " ");
                foreach (string line in text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
                {
                    string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    string word = f[0].ToUpperInvariant();
                    int port;
                    if (word == "SERVER" && f.Length > 1)
                    {
                        result.Hosts.Add(f[1]);
                        if (result.Port == 0 && f.Length > 3 && int.TryParse(f[3], out port))
                            result.Port = port;
                    }
                    else if ((word == "VENDOR" || word == "DAEMON") && f.Length > 1 && result.Daemon == "")
                        result.Daemon = f[1];
                    else if ((word == "FEATURE" || word == "INCREMENT") && f.Length > 5)
                        result.Features.Add(new Feature { Name = f[1], Version = f[3], Expiry = f[4], Count = int.TryParse(f[5], out port) ? port : 0 });
                }
            }
            return result;
        }
    }

    static class Flex
    {
        /// <summary>The ports tried when a license names none: 27000 to 27009.</summary>
        public static readonly int[] DefaultPorts = Enumerable.Range(27000, 10).ToArray();

        /// <summary>Appends "HH:MM:SS (who) text" to the debug log; several processes share it.</summary>
        public static void Log(string log, string who, string text)
        {
            if (string.IsNullOrEmpty(log))
                return;
            for (int attempt = 0; attempt < 20; attempt++)
            {
                try
                {
                    using (var stream = new FileStream(log, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    using (var writer = new StreamWriter(stream))
                        writer.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " (" + who + ") " + text);
                    return;
                }
                catch (IOException)
                {
                    System.Threading.Thread.Sleep(50);
                }
            }
        }

        /// <summary>This machine's names reach 127.0.0.1; no other host is ever contacted.</summary>
        public static bool IsThisMachine(string host)
        {
            return host.Equals("localhost", StringComparison.OrdinalIgnoreCase) || host == "this_host" || host.Equals(Dns.GetHostName(), StringComparison.OrdinalIgnoreCase)
                || host.StartsWith("127.") || host == "::1";
        }

        /// <summary>Sends one command to the lmgrd of port@host (@host: ports 27000 to 27009) and
        /// returns its answer lines, or null when no lmgrd answers.</summary>
        public static List<string> Ask(string server, string command)
        {
            int at = server.IndexOf('@');
            string host = at < 0 ? server : server.Substring(at + 1);
            int port;
            IEnumerable<int> ports = at > 0 && int.TryParse(server.Substring(0, at), out port)
                ? new[] { port } : DefaultPorts;
            if (!IsThisMachine(host))
                return null;
            foreach (int p in ports)
            {
                try
                {
                    using (var client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, p);
                        var stream = client.GetStream();
                        var writer = new StreamWriter(stream) { AutoFlush = true };
                        writer.WriteLine(command);
                        var reader = new StreamReader(stream);
                        if (reader.ReadLine() != "LMGRD")
                            continue;
                        var lines = new List<string>();
                        string line;
                        while ((line = reader.ReadLine()) != null)
                            lines.Add(line);
                        return lines;
                    }
                }
                catch (SocketException)
                {
                }
                catch (IOException)
                {
                }
            }
            return null;
        }
    }
}
