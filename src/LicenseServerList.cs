using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.Win32;
using System.Diagnostics;
using Configure_Fennovik_License_Server;

namespace Configure_Fennovik_License_Server
{
    /// <summary>
    /// Handles the current list of LicenseServers i.e. name of configuration files.
    /// Adds new files to list (max. configured length) and writes list to registry.
    /// </summary>
    public class LicenseServerList
    {
        //***********************************
        // Attributes
        //***********************************

        #region private fields
        private int maxNumberOfFiles = 15;     // Default list length
        private int maxDisplayLength = 70;     // Default display length
        private string registryPath;         // Registry path is set by Initialize and should be the resourceFile path.
        private ArrayList licenseServerList; // Store options in case of new files
        private const string regEntryName = "server"; // Default registry name for entry
        #endregion

        //***********************************
        // Class routines
        //***********************************
        #region public methods
        /// <summary>
        /// Initialize class
        /// </summary>
        public LicenseServerList()
        {
            licenseServerList = new ArrayList();
        }

        /// <summary>
        /// Property to set/get max display length of names (minimum 10)
        /// </summary>
        public int MaxDisplayNameLength
        {
            get
            {
                return maxDisplayLength;
            }
            set
            {
                maxDisplayLength = value;
                if (maxDisplayLength < 10)
                {
                    maxDisplayLength = 10;
                }
            }
        }

        /// <summary>
        /// Property to set/get max length files in list
        /// If current list is greater then new MaxLength, files will be removed (oldest first)
        /// </summary>
        public int MaxLength
        {
            get
            {
                return maxNumberOfFiles;
            }
            set
            {
                maxNumberOfFiles = value;
                if (maxNumberOfFiles < 1)
                {
                    maxNumberOfFiles = 1;
                }
                if (licenseServerList.Count > maxNumberOfFiles)
                {
                    // Keeps the first maxNumberOfFiles entries, which are the newest because Add
                    // inserts at index 0. For example, 15 entries with MaxLength 10 lose indexes
                    // 10 to 14.
                    licenseServerList.RemoveRange(maxNumberOfFiles, (licenseServerList.Count - maxNumberOfFiles));
                }
            }
        }

        /// <summary>
        /// Initialize path to registry key. Read current list.
        /// </summary>
        /// <param name="regPath"></param>
        public void Initialize(string regPath)
        {
            registryPath = regPath;
            // Adds exactly one separator, so "Software\App" and "Software\App\" both become
            // "Software\App\LicenseServerList".
            if (registryPath.EndsWith("\\"))
            {
                registryPath += "LicenseServerList";
            }
            else
            {
                registryPath += "\\LicenseServerList";
            }
            // Load clears the in-memory list first, so calling Initialize again replaces it.
            Load();
        }

        /// <summary>
        /// Add new file path to list at first position
        /// </summary>
        /// <param name="file"> name of config files i.e. .opt file </param>
        public void Add(string file)
        {
            // Removing first moves a repeated name to the front instead of storing it twice, so
            // each name appears at most once.
            Remove(file);
            // After Remove the count is at most the maximum. When it is full, the last (oldest)
            // entry makes room, e.g. index 14 with 15 slots.
            if (licenseServerList.Count == maxNumberOfFiles)
            {
                licenseServerList.RemoveAt(maxNumberOfFiles-1);
            }
            licenseServerList.Insert(0, file);
        }

        /// <summary>
        /// Remove a configuration file from list
        /// </summary>
        /// <param name="file">name of config file i.e. .opt file</param>
        public void Remove(string file)
        {
            int index = 0;
            
            // Uses exact, case-sensitive string equality and removes only the first match. It
            // returns right after RemoveAt, so the enumerator never advances over the changed
            // list.
            IEnumerator enumerator = licenseServerList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if ((string)enumerator.Current == file)
                {
                    licenseServerList.RemoveAt(index);
                    return;
                }
                index++;
            }
        }

        /// <summary>
        /// List of currently available opt files.
        /// </summary>
        /// <returns></returns>
        public List<string> GetLicenseServerList()
        {
            // Returns a copy, so changes by the caller do not affect the stored list.
            List<string> list = new List<string>();
            IEnumerator enumerator = licenseServerList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                list.Add((string)enumerator.Current);
            }
            return list;
        }
        /// <summary>
        /// Save list in registry (CurrentUser). Newest first.
        /// </summary>
        public void Save()
        {
            try
            {
                // Save in UserRegistry.
                RegistryKey key = Registry.CurrentUser.CreateSubKey(registryPath);
                if (key != null)
                {
                    int filesCnt = licenseServerList.Count;

                    // First remove all file entries (i.e. server0, server1, ...) from registry
                    for (int i = 0; i < maxNumberOfFiles; i++)
                    {
                        // Missing values are not an error because of the false argument. Clearing
                        // every slot first means no old higher-numbered entry survives a shorter
                        // list.
                        key.DeleteValue(regEntryName + i.ToString(), false);
                    }

                    // Now store all current files of list in registry
                    for (int i = 0; i < filesCnt; i++)
                    {
                        // Written as server0, server1, ... in list order, so server0 is always the
                        // newest.
                        key.SetValue(regEntryName + i.ToString(), licenseServerList[i]);
                    }
                    key.Close();
                }
            }
            catch (Exception exc)
            {
                // Failures are only traced. The in-memory list stays as it was.
                Trace.WriteLine("Saving LicenseServerList to Registry failed: " + exc.Message);
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Load list from registry (CurrentUser)
        /// Only loads current MaxLength files into list.
        /// </summary>
        private void Load()
        {
            try
            {
                licenseServerList.Clear();
                
                // Open registry and read files in LicenseServerList and add to list
                RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath);
                if (key != null)
                {
                    // Reading stops at the first missing or empty slot. For example, server0,
                    // server1 and server3 load only the first two. A non-string value throws, is
                    // caught below, and keeps only the entries read so far.
                    for (int i = 0; i < maxNumberOfFiles; i++)
                    {
                        string regName = regEntryName + i.ToString();
                        string file = (string)key.GetValue(regName, "");
 
                        if (file.Length == 0)
                        {
                            // no more files (Value = "") found --> end loop
                           break;
                        }
                        licenseServerList.Add(file);
                        
                    }
                    key.Close();
                }                
            }
            catch (Exception exc)
            {
                Trace.WriteLine("Loading LicenseServerList from Registry failed: " + exc.Message);
            }
        }
        #endregion
    }
}
