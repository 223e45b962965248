/*
 * Collects machine details once, while the form is built: the host name, one line per network
 * interface with its physical address and unicast IP addresses, then the attached CodeMeter
 * containers from dongles(). The lines fill a read-only text box, and nothing refreshes them
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using CodeMeter;

namespace Configure_Fennovik_License_Server
{
    /// <summary>
    /// File > Machine information: the host name, each network card's Ethernet address (the host
    /// ids FlexNet licenses are locked to) and IP addresses, and the CodeMeter dongles attached.
    /// </summary>
    public partial class CMInfo : Form
    {
        public CMInfo()
        {
            InitializeComponent();

            var info = new List<string> { "Host name: " + Dns.GetHostName(), "", "Network cards:" };
            foreach (NetworkInterface card in NetworkInterface.GetAllNetworkInterfaces())
            {
                // GetPhysicalAddress prints as bare hex digits, the same form
                // LicenseFile.isThisMachine compares host ids against; a card with no IP address
                // ends with an empty list.
                info.Add(card.Description + "  Ethernet address: " + card.GetPhysicalAddress() + "  IP addresses: "
                    + string.Join(" ", card.GetIPProperties().UnicastAddresses.Select(ip => ip.Address.ToString())));
            }
            info.Add("");
            info.Add("CodeMeter dongles:");
            info.AddRange(dongles());
            txtMachineInfo.Lines = info.ToArray();
        }

        private static IEnumerable<string> dongles()
        {
            Api api;
            try
            {
                // Any failure creating the API object is reported as a missing runtime instead of
                // ending the form.
                api = new Api();
            }
            catch (Exception)
            {
                return new[] { "CodeMeter runtime is not installed" };
            }
            CmAccess access = new CmAccess();
            access.Ctrl = CmAccess.Option.NoUserLimit;
            HCMSysEntry handle = api.CmAccess(CmAccessOption.Local, access);
            // A null handle means no local access was opened, so it gives an empty array and leads
            // to the no-dongles message.
            CmBoxInfo[] boxes = handle == null ? new CmBoxInfo[0] : api.CmGetBoxes(handle, CmGetBoxesOption.AllPorts);
            if (handle != null)
            {
                api.CmRelease(handle);
            }
            if (boxes.Length == 0)
            {
                return new[] { "No CodeMeter dongles found" };
            }
            return boxes.Select(box => box.Mask + "-" + box.SerialNumber);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
