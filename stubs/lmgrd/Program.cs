// Stand-in for FlexNet's license manager daemon lmgrd, which cannot be had here. Started as
//   lmgrd -c "<license files joined by ';', or a folder>" -local -x lmdown -l "[+]<log>"
// it goes on in the background (as lmgrd does on Windows when it logs to a file) and the command
// returns; started by the service manager with a service name it reads License, LMGRD_LOG_FILE and
// cmdlineparams from HKLM\SOFTWARE\FLEXlm License Manager\<name> and runs in the foreground. It
// takes the SERVER port (else the first free one of 27000-27009), starts the VENDOR daemon from its
// own folder as its child, and answers lmutil on 127.0.0.1 at that port until it is killed. When
// it can read no license file, or none has a SERVER line, it logs why and exits.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using FlexStandIn;
using Microsoft.Win32;

static class Program
{
    static string log = "", licenseSpec = "";
    static Licenses licenses;
    static Process daemon;

    static int Main(string[] args)
    {
        bool foreground = args.Contains("-z");
        if (args.Length == 1 && !args[0].StartsWith("-"))
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\FLEXlm License Manager\" + args[0]);
            if (key == null)
                return 1;
            licenseSpec = (key.GetValue("License") ?? "").ToString();
            log = (key.GetValue("LMGRD_LOG_FILE") ?? "").ToString();
            foreground = true;
        }
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "-c") licenseSpec = args[i + 1];
            if (args[i] == "-l") log = args[i + 1];
        }
        if (!foreground)
        {
            string again = string.Join(" ", args.Select(a => "\"" + a + "\"")) + " -z";
            Process.Start(new ProcessStartInfo(Assembly.GetEntryAssembly().Location, again) { UseShellExecute = false });
            return 0;
        }

        if (log.StartsWith("+"))
            log = log.Substring(1);
        else if (log != "")
            File.WriteAllText(log, "");
        List<string> files = Licenses.Files(licenseSpec);
        licenses = Licenses.Read(files);
        if (!files.Any(File.Exists))
        {
            Flex.Log(log, "lmgrd", "Cannot read any license file of \"" + licenseSpec + "\". Exiting.");
            return 1;
        }
        if (licenses.Hosts.Count == 0)
        {
            Flex.Log(log, "lmgrd", "No SERVER line in the license file(s) \"" + licenseSpec + "\". Exiting.");
            return 1;
        }
        TcpListener listener = Listen(licenses.Port);
        if (listener == null)
        {
            Flex.Log(log, "lmgrd", "Failed to open the TCP port number in the license.");
            return 1;
        }
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Flex.Log(log, "lmgrd", "FlexNet Licensing (lmgrd stand-in) started on " + Dns.GetHostName() + " (port " + port + ")");
        Flex.Log(log, "lmgrd", "License file(s): " + licenseSpec);
        StartDaemon();

        while (true)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                try
                {
                    var stream = client.GetStream();
                    string command = new StreamReader(stream).ReadLine();
                    var writer = new StreamWriter(stream);
                    writer.WriteLine("LMGRD");
                    if (command == "REREAD")
                    {
                        Flex.Log(log, "lmgrd", "Rereading license file(s)");
                        licenses = Licenses.Read(Licenses.Files(licenseSpec));
                        writer.WriteLine("OK");
                    }
                    else
                    {
                        writer.WriteLine("HOST " + Dns.GetHostName() + " " + port);
                        writer.WriteLine("FILES " + licenseSpec);
                        writer.WriteLine("DAEMON " + licenses.Daemon + (daemon != null && !daemon.HasExited ? " UP" : " DOWN"));
                        foreach (Feature f in licenses.Features)
                            writer.WriteLine("FEATURE " + f.Name + " " + f.Version + " " + f.Expiry + " " + f.Count);
                    }
                    writer.Flush();
                }
                catch (IOException)
                {
                }
            }
        }
    }

    static TcpListener Listen(int port)
    {
        IEnumerable<int> ports = port != 0 ? new[] { port } : Flex.DefaultPorts;
        foreach (int p in ports)
        {
            try
            {
                var listener = new TcpListener(IPAddress.Loopback, p);
                listener.Start();
                return listener;
            }
            catch (SocketException)
            {
            }
        }
        return null;
    }

    static void StartDaemon()
    {
        string folder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        string path = new[] { "", ".exe" }.Select(ext => Path.Combine(folder, licenses.Daemon + ext)).FirstOrDefault(File.Exists);
        if (licenses.Daemon == "" || path == null)
        {
            Flex.Log(log, "lmgrd", "Started " + licenses.Daemon + ": cannot find vendor daemon " + Path.Combine(folder, licenses.Daemon));
            return;
        }
        Flex.Log(log, "lmgrd", "Starting vendor daemons ...");
        // The daemon is native: it gets the paths with this system's separator.
        string args = "\"" + log + "\" \"" + licenseSpec + "\"";
        daemon = Process.Start(new ProcessStartInfo(path, args.Replace('\\', Path.DirectorySeparatorChar)) { UseShellExecute = false });
        Flex.Log(log, "lmgrd", "Started " + licenses.Daemon + " (pid " + daemon.Id + ")");
    }
}
