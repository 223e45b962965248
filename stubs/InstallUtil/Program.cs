// Stand-in for .NET Framework's InstallUtil.exe, which cannot be had here.
//   InstallUtil <file>      installs the service that <file> declares (assembly metadata
//                           "ServiceName"), with <file> as its ImagePath
//   InstallUtil /U <file>   stops that service if it runs and removes it
// Like installs, it hands its registry changes to the service manager's stand-in
// (ServiceRequests.cs).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ServiceManagerStandIn;

static class Program
{
    static int Main(string[] args)
    {
        bool uninstall = args.Contains("/U", StringComparer.OrdinalIgnoreCase);
        string file = args.LastOrDefault(a => !a.Equals("/U", StringComparison.OrdinalIgnoreCase)) ?? "";
        if (!File.Exists(file))
        {
            Console.WriteLine("Exception occurred while initializing the installation:");
            Console.WriteLine("System.IO.FileNotFoundException: Could not load file or assembly '" + file + "' or one of its dependencies. The system cannot find the file specified..");
            return 1;
        }
        string name = Assembly.LoadFrom(file).GetCustomAttributes<AssemblyMetadataAttribute>()
            .Where(m => m.Key == "ServiceName").Select(m => m.Value).FirstOrDefault();
        if (name == null)
        {
            Console.WriteLine("No installers were found in " + file + ".");
            return 0;
        }
        if (uninstall)
        {
            ServiceRequests.Leave("STOP\t" + name, "DELETE\t" + ServiceRequests.ServicesKey + name);
            Console.WriteLine("Service " + name + " was successfully removed from the system.");
        }
        else
        {
            ServiceRequests.Leave("SET\t" + ServiceRequests.ServicesKey + name + "\tImagePath\t" + file);
            Console.WriteLine("Service " + name + " has been successfully installed.");
        }
        return 0;
    }
}
