// Stand-in for CodeMeterDetection.exe, the product's dongle detector, which is not in this source.
// InstallUtil installs it as the service it declares below, and the service manager starts it.
// Once a second it looks at the CodeMeter dongles through the CodeMeter API (its stand-in, compiled
// in: the service is started by a path with a '\', from which Mono finds no assembly beside it).
// When one is plugged in or removed, it has the local license server reread its licenses as the
// tool's Reread button does: lmutil lmreread -c "<the server's license files>" -all. It goes on
// until it is stopped.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CodeMeter;
using Microsoft.Win32;

[assembly: AssemblyMetadata("ServiceName", "VELROREN Dongle detection")]

static class Program
{
    const string LicenseServer = @"HKEY_LOCAL_MACHINE\SOFTWARE\FLEXlm License Manager\Fennovik License Server";

    static void Main()
    {
        string dongles = Dongles();
        while (true)
        {
            Thread.Sleep(1000);
            string now = Dongles();
            if (now != dongles)
                Reread();
            dongles = now;
        }
    }

    // The attached dongles, "mask-serial" each; none while the CodeMeter runtime is missing.
    static string Dongles()
    {
        try
        {
            var api = new Api();
            HCMSysEntry access = api.CmAccess(CmAccessOption.Local, new CmAccess { Ctrl = CmAccess.Option.NoUserLimit });
            string names = string.Join(";", api.CmGetBoxes(access, CmGetBoxesOption.AllPorts).Select(b => b.Mask + "-" + b.SerialNumber).OrderBy(n => n));
            api.CmRelease(access);
            return names;
        }
        catch (InvalidOperationException)
        {
            return "";
        }
    }

    static void Reread()
    {
        string files = (Registry.GetValue(LicenseServer, "License", null) ?? "").ToString();
        string lmutil = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "lmutil");
        Process.Start(new ProcessStartInfo(lmutil, "lmreread -c \"" + files + "\" -all") { UseShellExecute = false }).WaitForExit();
    }
}
