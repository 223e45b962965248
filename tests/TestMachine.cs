using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Configure_Fennovik_License_Server;
using Configure_Fennovik_License_Server.Utilities;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BeltaVio.Tests
{
    /// <summary>
    /// A machine of the tests' own: Mono's registry (HKLM below MONO_REGISTRY_PATH, HKCU below
    /// HOME) and every folder in one temporary folder, set before anything reads them.
    /// </summary>
    static class Machine
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "bv" + Guid.NewGuid().ToString("N").Substring(0, 8));

        // Application.StartupPath, where the program finds lmgrd, lmutil, installs.exe and its
        // kernel32, is the folder of the process's first argument: under the test host, Mono's
        // is made BeltaVio.exe in the test output, beside the stand-ins.
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);

        static Machine()
        {
            mono_runtime_set_main_args(1, new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BeltaVio.exe") });
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("HOME", Root);
            Environment.SetEnvironmentVariable("SystemRoot", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/InstallUtil/SystemRoot")));
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Root, Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string LicenseFile(string folder, string name, params string[] lines)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, string.Join("\n", lines) + "\n");
            return path;
        }
    }

    /// <summary>
    /// The main window made as Program.Main makes it, on a fresh settings file, and shown. Modal
    /// windows and message boxes that open meanwhile are recorded and answered with the next of
    /// Answers (a button's text), or closed.
    /// </summary>
    class App : IDisposable
    {
        public readonly string Folder;
        public readonly ConfigFileAccess Config;
        public readonly Logger Log;
        public readonly ConfigureServer Form;
        public readonly List<string> Dialogs = new List<string>();
        public readonly Queue<string> Answers;
        private readonly Timer timer = new Timer { Interval = 100 };
        private readonly HashSet<Form> answered = new HashSet<Form>();

        public App(params string[] settings) : this(Machine.NewFolder(), settings)
        {
        }

        /// <summary>The next start, on the settings the previous one left.</summary>
        public App(App previous) : this(previous.Folder, new string[0])
        {
        }

        /// <summary>A start whose dialogs, the main window's Load's included, get these answers.</summary>
        public App(string[] answers, string[] settings) : this(Machine.NewFolder(), settings, answers)
        {
        }

        private App(string folder, string[] settings, params string[] answers)
        {
            Answers = new Queue<string>(answers);
            Folder = folder;
            Config = new ConfigFileAccess(Folder + @"\Config.xml");
            Config.setAttribute(ConfigNames.diag_file_loc, Folder);
            Config.setAttribute(ConfigNames.dbg_file_name, Folder + @"\dbg.log");
            Config.setAttribute(ConfigNames.use_service, "False");
            for (int i = 0; i + 1 < settings.Length; i += 2)
                Config.setAttribute((ConfigNames)Enum.Parse(typeof(ConfigNames), settings[i]), settings[i + 1]);
            Log = new Logger(Config.getAttribute(ConfigNames.diag_file_loc), "diag");
            timer.Tick += (s, e) => AnswerDialogs();
            timer.Start();
            Form = new ConfigureServer(Config, Log);
            Form.Show();
            Pump(200);
        }

        public string Messages { get { return Get<TextBox>("txtMessageWindow").Text; } }

        public T Get<T>(string field)
        {
            return (T)Field(Form, field);
        }

        public static object Field(object owner, string field)
        {
            return owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>Runs a control's event handler as a click does.</summary>
        public void Click(string handler)
        {
            Call(Form, handler, Form, EventArgs.Empty);
            Pump(100);
        }

        public List<string> Items(string listBox)
        {
            return Get<ListBox>(listBox).Items.Cast<object>().Select(o => o.ToString()).ToList();
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            } while (DateTime.Now < end);
        }

        /// <summary>Pumps until the condition holds or the seconds run out.</summary>
        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
                Pump(100);
            return condition();
        }

        private void AnswerDialogs()
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !answered.Contains(f)).ToList())
            {
                answered.Add(dialog);
                FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Dialogs.Add(dialog.Text + ": " + (text != null ? text.GetValue(dialog) : string.Join(" ", AllControls(dialog).Select(c => c is ListBox ? string.Join("\n", ((ListBox)c).Items.Cast<object>()) : c.Text))));
                string answer = Answers.Count > 0 ? Answers.Dequeue() : null;
                // A file or folder dialog is answered with a path and its first button.
                Control name = AllControls(dialog).Where(c => c.GetType() == typeof(ComboBox) || c is TextBox).OrderBy(c => c.Top).FirstOrDefault();
                if (answer != null && answer.StartsWith("/") && name != null)
                {
                    name.Text = answer;
                    answer = AllControls(dialog).OfType<Button>().Any(b => b.Text == "Open") ? "Open" : "OK";
                }
                Button button = AllControls(dialog).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == answer);
                // After this tick, so that a dialog the answer opens is answered by the next ones.
                dialog.BeginInvoke(new Action(() =>
                {
                    if (button != null)
                        button.PerformClick();
                    else
                        dialog.Close();
                }));
            }
        }

        public static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in AllControls(c))
                    yield return child;
            }
        }

        public void Dispose()
        {
            timer.Stop();
            Form.Dispose();
        }
    }
}
