// Stand-in for FlexNet's service installer installs.exe, which cannot be had here.
//   installs -e "<lmgrd.exe>" -l "[+]<log>" -n "<name>" -k "<lmgrd options>"   registers a service
//   installs -r -n "<name>"                                                    removes it
// A service is its key under HKLM\SOFTWARE\FLEXlm License Manager (Lmgrd, LMGRD_LOG_FILE,
// cmdlineparams) and its key under HKLM\SYSTEM\CurrentControlSet\Services (ImagePath). Mono's
// registry keeps each process's view in memory and writes it back whole, so a value another
// process writes is lost; installs therefore hands its changes to the service manager's stand-in,
// which makes them in the tool's own process (ServiceRequests.cs).
using System;
using System.Collections.Generic;
using ServiceManagerStandIn;

static class Program
{
    const string FlexKey = @"SOFTWARE\FLEXlm License Manager\";

    static int Main(string[] args)
    {
        var options = new Dictionary<string, string>();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "-r")
                options["-r"] = "";
            else if ((args[i] == "-e" || args[i] == "-l" || args[i] == "-n" || args[i] == "-k") && i + 1 < args.Length)
                options[args[i]] = args[++i];
            else
            {
                Console.WriteLine("installs: unknown argument " + args[i]);
                return 1;
            }
        }
        string name;
        if (!options.TryGetValue("-n", out name))
        {
            Console.WriteLine("usage: installs -e lmgrd -l log -n name -k options | installs -r -n name");
            return 1;
        }
        if (options.ContainsKey("-r"))
        {
            ServiceRequests.Leave("DELETE\t" + FlexKey + name, "DELETE\t" + ServiceRequests.ServicesKey + name);
            Console.WriteLine("Removed service " + name);
            return 0;
        }
        string lmgrd;
        if (!options.TryGetValue("-e", out lmgrd))
        {
            Console.WriteLine("installs: -e <lmgrd> is required");
            return 1;
        }
        ServiceRequests.Leave(
            "SET\t" + FlexKey + name + "\tLmgrd\t" + lmgrd,
            "SET\t" + FlexKey + name + "\tLMGRD_LOG_FILE\t" + (options.ContainsKey("-l") ? options["-l"] : ""),
            "SET\t" + FlexKey + name + "\tcmdlineparams\t" + (options.ContainsKey("-k") ? options["-k"] : ""),
            "SET\t" + ServiceRequests.ServicesKey + name + "\tImagePath\t" + lmgrd);
        Console.WriteLine("Installed service " + name + " running " + lmgrd);
        return 0;
    }
}
