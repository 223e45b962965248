/*
 * Starts the application. A named mutex keeps a second copy from running, then the per-user
 * Config.xml is loaded, a diagnostics Logger is created at the configured location, and the main
 * ConfigureServer window runs with both.
 */
using System;
using System.Windows.Forms;
using Configure_Fennovik_License_Server.Utilities;
using System.Threading;

namespace Configure_Fennovik_License_Server
{
    /// <summary>
    /// Every method body is empty, so a call returns without writing anything.
    /// </summary>
    internal class log
    {
        public static void message(string format, params object[] obj)
        {
        }

        public static void error(string format, params object[] obj)
        {
        }

        public static void detailed(string format, params object[] obj)
        {
        }

        public static string last = "";
    }

    static class Program
    {

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Boolean createdNew;
            System.Threading.Mutex mutex = new System.Threading.Mutex(true, "BeltaVio ", out createdNew);
            if (!createdNew)
            {
                MessageBox.Show("Fennovik Licensing is already running.");
                return;
            }
            ConfigFileAccess userconfig = new ConfigFileAccess(Application.LocalUserAppDataPath + @"\Config.xml");
            Logger finalDiag = new Logger(userconfig.getAttribute(ConfigNames.diag_file_loc), "diag");

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ConfigureServer(userconfig, finalDiag));
            // Keeps the owned mutex reachable until Run returns, so it is not collected and
            // released while the window is open.
            GC.KeepAlive(mutex);
        }
    }
}
