// Stand-in for FlexNet's lmutil, which cannot be had here. Only what BeltaVio runs:
//   lmstat [-a] -c <servers joined by ';'>   lmdiag -n -c <server>   lmreread -c <license files> -all
// A server is port@host or @host (ports 27000-27009 tried). Only this machine's names are tried,
// on 127.0.0.1; any other server gets FlexNet's "Cannot connect" error line, and lmutil goes on.
using System;
using System.Collections.Generic;
using System.Linq;
using FlexStandIn;

static class Program
{
    static int Main(string[] args)
    {
        string command = args.Length > 0 ? args[0] : "";
        int c = Array.IndexOf(args, "-c");
        string spec = c >= 0 && c + 1 < args.Length ? args[c + 1].Trim('"') : "";
        Console.WriteLine("lmutil (stand-in) - " + DateTime.Now.ToString("M/d/yyyy HH:mm"));
        if (command == "lmreread")
            return Reread(spec);
        int failures = 0;
        foreach (string server in spec.Split(';').Select(s => s.Trim()).Where(s => s.Length > 0))
        {
            List<string> answer = Flex.Ask(server, "STAT");
            if (answer == null)
            {
                Console.WriteLine("Error getting status for " + server + ": Cannot connect to license server system. (-15,10:111 \"Connection refused\")");
                failures++;
            }
            else if (command == "lmdiag")
                Diag(server, answer);
            else
                Stat(server, answer, args.Contains("-a"));
        }
        return failures;
    }

    static void Stat(string server, List<string> answer, bool all)
    {
        string[] host = Field(answer, "HOST")[0];
        Console.WriteLine("License server status: " + host[2] + "@" + host[1]);
        Console.WriteLine("    License file(s) on " + host[1] + ": " + string.Join(" ", Field(answer, "FILES")[0].Skip(1)));
        Console.WriteLine();
        Console.WriteLine("    " + host[1] + ": license server UP");
        Console.WriteLine();
        Console.WriteLine("Vendor daemon status (on " + host[1] + "):");
        Console.WriteLine();
        foreach (string[] d in Field(answer, "DAEMON"))
            Console.WriteLine("    " + d[1] + ": " + d[2]);
        if (all)
        {
            Console.WriteLine();
            Console.WriteLine("Feature usage info:");
            // Licenses in use are always reported as 0 here, whereas FlexNet's lmutil lmstat -a
            // reports how many the vendor daemon has checked out.
            foreach (string[] f in Field(answer, "FEATURE"))
                Console.WriteLine("Users of " + f[1] + ":  (Total of " + f[4] + " licenses issued;  Total of 0 licenses in use)");
        }
        Console.WriteLine();
    }

    static void Diag(string server, List<string> answer)
    {
        string[] host = Field(answer, "HOST")[0];
        foreach (string[] f in Field(answer, "FEATURE"))
        {
            var feature = new Feature { Name = f[1], Version = f[2], Expiry = f[3] };
            Console.WriteLine("-----------------------------------------------------");
            Console.WriteLine("License file: " + server);
            Console.WriteLine("\"" + f[1] + "\" v" + f[2] + ", expiry: " + f[3]);
            Console.WriteLine("License server: " + host[1]);
            // Checkout is judged here only from the expiry date, whereas FlexNet's lmdiag tries a
            // real checkout against the server.
            Console.WriteLine(feature.Expired ? "This license cannot be checked out: the feature has expired" : "This license can be checked out");
        }
    }

    static int Reread(string files)
    {
        Licenses licenses = Licenses.Read(Licenses.Files(files));
        foreach (string host in licenses.Hosts.Distinct())
        {
            string server = (licenses.Port != 0 ? licenses.Port.ToString() : "") + "@" + host;
            if (Flex.Ask(server, "REREAD") != null)
            {
                Console.WriteLine("lmreread successful");
                return 0;
            }
            Console.WriteLine("lmreread failed for " + server + ": Cannot connect to license server system.");
        }
        return 1;
    }

    static List<string[]> Field(List<string> answer, string name)
    {
        return answer.Where(l => l.StartsWith(name + " ")).Select(l => l.Split(' ')).ToList();
    }
}
