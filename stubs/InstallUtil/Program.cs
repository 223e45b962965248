// Stand-in for .NET Framework's InstallUtil.exe, which cannot be had here. The tool runs it on
// CodeMeterDetection.exe, a separate program of the product that is not in this source: like the
// real tool it says that it cannot find the file and exits 1.
using System;
using System.IO;
using System.Linq;

static class Program
{
    static int Main(string[] args)
    {
        string file = args.LastOrDefault(a => !a.StartsWith("/")) ?? "";
        if (!File.Exists(file))
        {
            Console.WriteLine("Exception occurred while initializing the installation:");
            Console.WriteLine("System.IO.FileNotFoundException: Could not load file or assembly '" + file + "' or one of its dependencies. The system cannot find the file specified..");
            return 1;
        }
        Console.WriteLine("No installers were found in " + file + ".");
        return 0;
    }
}
