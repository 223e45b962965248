// Shared by the service manager stand-in (ServiceController) and the stand-ins for the installers
// that change services (installs, InstallUtil), which compile it in. Mono's registry keeps each
// process's view in memory and writes it back whole, so an installer cannot change the registry
// that the tool's process sees. It leaves its changes here instead, one request a line, which the
// service manager stand-in carries out in the tool's process:
//   SET <key below HKLM> <value name> <value>   DELETE <key below HKLM>   STOP <service name>
using System;
using System.IO;
using System.Threading;

namespace ServiceManagerStandIn
{
    static class ServiceRequests
    {
        /// <summary>Where the service manager keeps each service, below HKLM.</summary>
        public const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";

        /// <summary>Beside Mono's machine registry.</summary>
        public static string Folder
        {
            get { return Path.Combine(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") ?? "/etc/mono/registry", "service-requests"); }
        }

        /// <summary>Leaves the requests and waits, five seconds at most, until the service manager
        /// stand-in has carried them out, as an installer returns once the service manager has
        /// made its change. With no tool running, they are carried out when a tool next looks at
        /// a service.</summary>
        public static void Leave(params string[] requests)
        {
            Directory.CreateDirectory(Folder);
            string name = DateTime.UtcNow.Ticks + "-" + Guid.NewGuid().ToString("N");
            // Written beside the folder and moved in whole, so that no half-written file is read.
            string draft = Path.Combine(Path.GetDirectoryName(Folder), name);
            File.WriteAllLines(draft, requests);
            string file = Path.Combine(Folder, name);
            File.Move(draft, file);
            for (int i = 0; i < 50 && File.Exists(file); i++)
                Thread.Sleep(100);
        }
    }
}
