/*
 * Finds the parent process ID of the first running process with a given name. getParent looks up
 * the process, takes a kernel32 Toolhelp snapshot of all processes, and walks its entries with
 * Process32First and Process32Next until one has the same ID. It then returns that entry's parent
 * ID. It returns 0 when no process has the name, when the snapshot cannot be walked, or when no
 * entry matches; the snapshot handle is closed in every case.
 */
using System;

using System.Diagnostics;
using System.Runtime.InteropServices;

class ProcessParent
{
    
    private const uint TH32CS_SNAPPROCESS = 2;
    private const int MAX_PATH = 260;
    /// <summary>
    /// Mirrors the native process entry layout; dwSize is set to the marshalled size because the
    /// walk functions read it before filling the entry.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private class PROCESSENTRY32
    {
        // I/O variables
        private uint dwSize = (uint)Marshal.SizeOf(typeof(PROCESSENTRY32));
        private uint cntUsage = 0;
        private uint th32ProcessID = 0;
        private IntPtr th32DefaultHeapID = IntPtr.Zero;
        private uint th32ModuleID = 0;
        private uint cntThreads = 0;
        private uint th32ParentProcessID = 0;
        private int pcPriClassBase;
        private uint dwFlags;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 520)]
        private string szExeFile;

        // Properties of PROCESSENTRY32 Structure
        public uint ProcID
        {
            get 
            {
                return th32ProcessID;
            }
        }
        public uint ParentProcID
        {
            get 
            {
                return th32ParentProcessID;
            }
        }
    }
    
    [DllImport("kernel32", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern IntPtr CreateToolhelp32Snapshot([In]uint dwFlags, [In]uint th32ProcessID);
    [DllImport("kernel32", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern bool Process32First([In]IntPtr hSnapshot, [In, Out]PROCESSENTRY32 lppe);
    [DllImport("kernel32", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern bool Process32Next([In]IntPtr hSnapshot, [In, Out]PROCESSENTRY32 lppe);
    [DllImport("kernel32", SetLastError = true)]
    private static extern bool CloseHandle([In]IntPtr hObject);
        /*
        code to retrieve child process parent
        param: string child process name
        return: parent process id
        */
    public static uint getParent(string childProcess)
    {
        // The name is given without the .exe extension; an empty result makes objProcess[0] throw,
        // which the catch below handles.
        Process[] objProcess = Process.GetProcessesByName(childProcess);
        // iterate through every process
        PROCESSENTRY32 p32 = new PROCESSENTRY32();
        IntPtr hSnap = CreateToolhelp32Snapshot(TH32CS_SNAPPROCESS, 0);
        try
        {
            // if first Process32 call is successful, return value of this child's parent processID
            if (Process32First(hSnap, p32))
            {
                // Process32First fills the first entry, so it is checked here before the loop
                // continues from the second.
                if (objProcess[0].Id == p32.ProcID) { return p32.ParentProcID; }
            }
            else
            {
                return 0;
            }

            while (Process32Next(hSnap, p32))
            {
                // if child process name is found, return parent processID value
                if (objProcess[0].Id == p32.ProcID)
                {
                    return p32.ParentProcID;
                }
            }
        }
        catch (IndexOutOfRangeException e)
        {
            Console.WriteLine("Process daemon was not running . Exception message: {0}", e.Message);
            return 0;
        }
        finally
        {
            CloseHandle(hSnap);
        }
        return 0;
    }
}
