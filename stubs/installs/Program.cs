// Stand-in for FlexNet's service installer installs.exe, which cannot be had here.
//   installs -e "<lmgrd.exe>" -l "[+]<log>" -n "<name>" -k "<lmgrd options>"   registers a service
//   installs -r -n "<name>"                                                    removes it
// A service is its key under HKLM\SOFTWARE\FLEXlm License Manager (Lmgrd, LMGRD_LOG_FILE,
// cmdlineparams) and its key under HKLM\SYSTEM\CurrentControlSet\Services (ImagePath), which the
// service manager's stand-in reads.
using System;
using System.Collections.Generic;
using Microsoft.Win32;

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
        if (options.ContainsKey("-r"))
        {
            Registry.LocalMachine.DeleteSubKeyTree(FlexKey + name, false);
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + name, false);
            Console.WriteLine("Removed service " + name);
            return 0;
        }
        string lmgrd;
        if (!options.TryGetValue("-e", out lmgrd))
        {
            Console.WriteLine("installs: -e <lmgrd> is required");
            return 1;
        }
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(FlexKey + name))
        {
            key.SetValue("Lmgrd", lmgrd);
            key.SetValue("LMGRD_LOG_FILE", options.ContainsKey("-l") ? options["-l"] : "");
            key.SetValue("cmdlineparams", options.ContainsKey("-k") ? options["-k"] : "");
        }
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServicesKey + name))
            key.SetValue("ImagePath", lmgrd);
        Console.WriteLine("Installed service " + name + " running " + lmgrd);
        return 0;
    }
}
