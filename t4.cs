using System; using System.Diagnostics; using System.Linq;
class P { static void Main(string[] a) {
 var x = Process.GetProcessById(int.Parse(a[0])); Console.WriteLine(x.ProcessName + " " + Process.GetProcessesByName("slbsls").Length);
}}
