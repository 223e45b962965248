// Stand-in for FlexNet's service installer installs.exe, which cannot be had here.
//   installs -e "<lmgrd.exe>" -l "[+]<log>" -n "<name>" -k "<lmgrd options>"   registers a service
//   installs -r -n "<name>"                                                    removes it
// A service is its key under HKLM\SOFTWARE\FLEXlm License Manager (Lmgrd, LMGRD_LOG_FILE,
// cmdlineparams) and its key under HKLM\SYSTEM\CurrentControlSet\Services (ImagePath). Mono's
// registry keeps each process's view in memory and writes it back whole, so a value another
// process writes is lost; installs therefore hands its changes to the service manager's stand-in,
// which makes them in the tool's own process (ServiceController.ApplyRequests).
using System;
using System.Collections.Generic;
using System.IO;

static class Program
{
    const string FlexKey = @"SOFTWARE\FLEXlm License Manager\";
    const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";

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
        // ServiceController.RequestsFolder; not referenced, since the tool starts installs by a path
        // with a '\', from which Mono finds no assembly beside it.
        string folder = Path.Combine(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") ?? "/etc/mono/registry", "service-requests");
        Directory.CreateDirectory(folder);
        string requests = Path.Combine(folder, DateTime.UtcNow.Ticks + "-" + Guid.NewGuid().ToString("N"));
        if (options.ContainsKey("-r"))
        {
            File.WriteAllLines(requests, new[] { "DELETE\t" + FlexKey + name, "DELETE\t" + ServicesKey + name });
            Console.WriteLine("Removed service " + name);
            return 0;
        }
        string lmgrd;
        if (!options.TryGetValue("-e", out lmgrd))
        {
            Console.WriteLine("installs: -e <lmgrd> is required");
            return 1;
        }
        File.WriteAllLines(requests, new[]
        {
            "SET\t" + FlexKey + name + "\tLmgrd\t" + lmgrd,
            "SET\t" + FlexKey + name + "\tLMGRD_LOG_FILE\t" + (options.ContainsKey("-l") ? options["-l"] : ""),
            "SET\t" + FlexKey + name + "\tcmdlineparams\t" + (options.ContainsKey("-k") ? options["-k"] : ""),
            "SET\t" + ServicesKey + name + "\tImagePath\t" + lmgrd
        });
        Console.WriteLine("Installed service " + name + " running " + lmgrd);
        return 0;
    }
}
