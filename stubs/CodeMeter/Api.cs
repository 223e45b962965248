// Stand-in for the CodeMeter runtime's .NET API, which drives a USB dongle and cannot be had here.
// The runtime counts as installed when the environment variable CODEMETER_DONGLES names a folder;
// each file in it is one dongle, named mask-serial, holding its certified time. It reaches no
// network: a certified time update succeeds only from a time server on this machine. Only the
// members BeltaVio calls.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;

namespace CodeMeter
{
    public enum CmAccessOption { Local }

    public enum CmGetBoxesOption { AllPorts }

    public class CmBoxInfo
    {
        public int Mask;
        public int SerialNumber;
    }

    public class CmAccess
    {
        public enum Option { NoUserLimit }

        public Option Ctrl;
        public CmBoxInfo BoxInfo;
    }

    public class HCMSysEntry
    {
        internal CmBoxInfo Box;
    }

    public class Api
    {
        private readonly string folder;
        private int lastError;
        private string lastErrorText = "";

        public Api()
        {
            folder = Environment.GetEnvironmentVariable("CODEMETER_DONGLES");
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                throw new InvalidOperationException("The CodeMeter runtime is not installed.");
        }

        public HCMSysEntry CmAccess(CmAccessOption option, CmAccess access)
        {
            if (access.BoxInfo != null && !File.Exists(DongleFile(access.BoxInfo)))
                return Fail(115, "The CodeMeter dongle " + access.BoxInfo.Mask + "-" + access.BoxInfo.SerialNumber + " is not attached.");
            return new HCMSysEntry { Box = access.BoxInfo };
        }

        public CmBoxInfo[] CmGetBoxes(HCMSysEntry entry, CmGetBoxesOption option)
        {
            return Directory.GetFiles(folder).Select(f => Path.GetFileName(f).Split('-'))
                .Where(p => p.Length == 2 && p.All(n => n.All(char.IsDigit) && n.Length > 0))
                .Select(p => new CmBoxInfo { Mask = int.Parse(p[0]), SerialNumber = int.Parse(p[1]) }).ToArray();
        }

        public bool CmSetCertifiedTimeUpdate(HCMSysEntry entry, string timeServer)
        {
            string host = timeServer.Trim();
            if (!host.Equals("localhost", StringComparison.OrdinalIgnoreCase) && !host.Equals(Dns.GetHostName(), StringComparison.OrdinalIgnoreCase))
                return Fail(118, "No connection to the time server '" + timeServer + "'.") != null;
            if (entry.Box == null || !File.Exists(DongleFile(entry.Box)))
                return Fail(115, "No CodeMeter dongle was accessed.") != null;
            File.WriteAllText(DongleFile(entry.Box), DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
            lastError = 0;
            lastErrorText = "";
            return true;
        }

        public int CmGetLastErrorCode()
        {
            return lastError;
        }

        public string CmGetLastErrorText()
        {
            return lastErrorText;
        }

        public bool CmRelease(HCMSysEntry entry)
        {
            return entry != null;
        }

        private string DongleFile(CmBoxInfo box)
        {
            return Path.Combine(folder, box.Mask + "-" + box.SerialNumber);
        }

        private HCMSysEntry Fail(int code, string text)
        {
            lastError = code;
            lastErrorText = "Error " + code + ": " + text;
            return null;
        }
    }
}
