// Stand-in for Fennovik's FlexNet vendor daemon slbsls, which cannot be had here. lmgrd starts it
// as its child with the debug log and the license files; it writes one line per feature with its
// count and ends soon after its parent lmgrd is gone (so the tool's StopProcess, which kills the
// daemon's parent, sees no slbsls left 3 s later).
using System;
using System.IO;
using System.Threading;
using FlexStandIn;

static class Program
{
    static int Main(string[] args)
    {
        string log = args.Length > 0 ? args[0] : "";
        Licenses licenses = Licenses.Read(Licenses.Files(args.Length > 1 ? args[1] : ""));
        Flex.Log(log, "slbsls", "Server started on " + System.Net.Dns.GetHostName() + " for " + licenses.Features.Count + " feature(s)");
        foreach (Feature f in licenses.Features)
            Flex.Log(log, "slbsls", "FEATURE " + f.Name + " version " + f.Version + ": " + f.Count + " license(s), expiry " + f.Expiry);

        string parent = Parent();
        while (Parent() == parent)
            Thread.Sleep(500);
        Flex.Log(log, "slbsls", "lmgrd is gone, exiting");
        return 0;
    }

    // The parent id from /proc/self/stat; it changes when lmgrd dies and the daemon is adopted.
    static string Parent()
    {
        string stat = File.ReadAllText("/proc/self/stat");
        return stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1];
    }
}
