// Stand-in for the Windows service manager (System.ServiceProcess.ServiceController), whose every
// member throws NotImplementedException under Mono. A service exists when its key
// HKLM\SYSTEM\CurrentControlSet\Services\<name> holds an ImagePath. Start runs that program with
// the service's name and records its process id in the key, so that any process asking later sees
// it Running while that process lives. Only the members BeltaVio uses.
// The installers' stand-ins leave their registry changes as requests (ServiceRequests.cs): once
// a ServiceController has been made, the tool's process carries them out as they come, and every
// ServiceController carries out those left before it looks at a service.
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using ServiceManagerStandIn;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class TimeoutException : SystemException
    {
        public TimeoutException(string message) : base(message) { }
    }

    public class ServiceController
    {
        private static readonly object requestsLock = new object();
        private readonly string name;

        static ServiceController()
        {
            new Thread(() =>
            {
                while (true)
                {
                    // A request that fails is tried again; the tool's process goes on.
                    try { ApplyRequests(); } catch (Exception) { }
                    Thread.Sleep(100);
                }
            }) { IsBackground = true }.Start();
        }

        public ServiceController(string name)
        {
            this.name = name;
            ApplyRequests();
        }

        /// <summary>Carries out the requests the installers left, oldest first.</summary>
        public static void ApplyRequests()
        {
            lock (requestsLock)
            {
                if (!Directory.Exists(ServiceRequests.Folder))
                    return;
                foreach (string requests in Directory.GetFiles(ServiceRequests.Folder).OrderBy(f => f))
                {
                    foreach (string[] request in File.ReadAllLines(requests).Select(l => l.Split('\t')))
                    {
                        if (request[0] == "DELETE")
                            Registry.LocalMachine.DeleteSubKeyTree(request[1], false);
                        else if (request[0] == "STOP")
                        {
                            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServiceRequests.ServicesKey + request[1], true))
                                if (key != null)
                                    End(key);
                        }
                        else
                            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(request[1]))
                                key.SetValue(request[2], request[3]);
                    }
                    File.Delete(requests);
                }
            }
        }

        public ServiceControllerStatus Status
        {
            get
            {
                using (RegistryKey key = OpenService(false))
                {
                    return IsAlive(key.GetValue("ProcessId")) ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
                }
            }
        }

        public void Start()
        {
            using (RegistryKey key = OpenService(true))
            {
                if (Equals(key.GetValue("Start"), 4))
                    throw new InvalidOperationException("Cannot start service " + name + ": the service is disabled.");
                if (IsAlive(key.GetValue("ProcessId")))
                    throw new InvalidOperationException("Cannot start service " + name + ": an instance is already running.");
                // The service reads its settings from the registry files: this process's changes go there first.
                using (RegistryKey flex = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\FLEXlm License Manager\" + name))
                    if (flex != null)
                        flex.Flush();
                Process p = Process.Start(new ProcessStartInfo((string)key.GetValue("ImagePath"), "\"" + name + "\"") { UseShellExecute = false });
                key.SetValue("ProcessId", p.Id);
                key.Flush();
            }
        }

        public void Stop()
        {
            using (RegistryKey key = OpenService(true))
            {
                if (!IsAlive(key.GetValue("ProcessId")))
                    throw new InvalidOperationException("Cannot stop service " + name + ": the service has not been started.");
                End(key);
            }
        }

        // Ends the service's process, if it lives, with its children.
        private static void End(RegistryKey key)
        {
            object pid = key.GetValue("ProcessId");
            if (IsAlive(pid))
            {
                foreach (int child in Children((int)pid))
                    Kill(child);
                Kill((int)pid);
            }
            key.DeleteValue("ProcessId", false);
            key.Flush();
        }

        public void Refresh()
        {
            // Status is read afresh on every call.
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            WaitForStatus(desiredStatus, TimeSpan.MaxValue);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime start = DateTime.UtcNow;
            while (Status != desiredStatus)
            {
                if (DateTime.UtcNow - start > timeout)
                    throw new TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(250);
            }
        }

        private RegistryKey OpenService(bool writable)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(ServiceRequests.ServicesKey + name, writable);
            if (key == null || key.GetValue("ImagePath") == null)
            {
                if (key != null)
                    key.Close();
                throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
            }
            return key;
        }

        // A process lives while /proc holds it in any state but zombie.
        private static bool IsAlive(object pid)
        {
            string[] stat = Stat(pid as int? ?? -1);
            return stat != null && stat[0] != "Z";
        }

        // The fields of /proc/<pid>/stat after the command name: state, parent id, ...
        private static string[] Stat(int pid)
        {
            try
            {
                string text = File.ReadAllText("/proc/" + pid + "/stat");
                return text.Substring(text.LastIndexOf(')') + 2).Split(' ');
            }
            catch (IOException)
            {
                return null;
            }
        }

        private static int[] Children(int pid)
        {
            return Directory.GetDirectories("/proc").Select(d => Path.GetFileName(d))
                .Where(d => d.All(char.IsDigit)).Select(int.Parse)
                .Where(p => { string[] stat = Stat(p); return stat != null && stat[1] == pid.ToString(); }).ToArray();
        }

        private static void Kill(int pid)
        {
            try
            {
                Process.GetProcessById(pid).Kill();
            }
            catch (Exception)
            {
                // Already gone.
            }
        }
    }
}
