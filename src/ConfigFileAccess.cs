/*
 * Keeps program settings in an XML file whose document element is Properties, with one child
 * element per setting, and saves the whole document to disk after every change. The public methods
 * cast a ConfigNames value to an int and use it to index varnames for the element name and
 * defaultattributes for the fallback value, so both arrays must keep the same order. Single-value
 * reads fill in and save a default when a setting is empty or missing. List settings are stored as
 * repeated elements with one name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
namespace Configure_Fennovik_License_Server
{
    public class ConfigFileAccess
    {
        // config variable names
        static string[] varnames = new string[] { "use_env",
                                                  "license_files",
                                                  "dbg_file_name",
                                                  "diag_file_loc",
                                                  "use_service",
                                                  "codemeter_time_server",
                                                  "append_flex_log",
                                                  "file_location_type",
                                                  "check_hostID",
                                                  "vendor_port_number",
                                                  "server_favourites",
                                                  "saved_radio_button",
                                                  "analyze_log_warning",
                                                  "analyze_logs" };

        /// <summary>
        /// Fallback values by position: the fifth name, use_service, falls back to "True", and the
        /// second, license_files, falls back to an empty string.
        /// </summary>
        static string[] defaultattributes = new string[] { "SLBSLS_LICENSE_FILE",
                                                           "",
                                                           Application.CommonAppDataPath + "\\dbg.log",
                                                           Application.CommonAppDataPath,
                                                           "True",
                                                           "cmtime.codemeter.com;cmtime.codemeter.fr;cmtime.codemeter.de",
                                                           "True",
                                                           "file",
                                                           "True",
                                                           "",
                                                           "@localhost",
                                                           "0",
                                                           "False",
                                                           "False"};

        string filename;
        /// <summary>
        /// Hold the varnames entries at the positions of ConfigNames.license_files and
        /// ConfigNames.use_env.
        /// </summary>
        string semicolonseparatedlistname;
        string useSlbslsEnvname;

        /// <summary>
        /// Loaded once in the constructor and never reloaded, so all reads search this in-memory
        /// copy.
        /// </summary>
        XmlDocument xmldoc;

        public ConfigFileAccess(string filename)
        {
            this.filename = filename;
            semicolonseparatedlistname = ConfigFileAccess.varnames[(int)ConfigNames.license_files];
            useSlbslsEnvname = ConfigFileAccess.varnames[(int)ConfigNames.use_env];
            xmldoc = new XmlDocument();

            // Only a missing file leads to a new document with an empty Properties root being
            // written as filename; any other error from Load propagates and the file is kept.
            try
            {
                xmldoc.Load(filename);
            }
            catch (FileNotFoundException)
            {
                // no config file available, let's create one...
                XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);

                XmlElement root = xmldoc.CreateElement("Properties");

                // With no document element yet, InsertBefore with a null reference node appends
                // the declaration, so it comes before the Properties root appended next.
                xmldoc.InsertBefore(xmldecl, xmldoc.DocumentElement);
                xmldoc.AppendChild(root);
                xmldoc.Save(filename);

            }

        }

        ~ConfigFileAccess()
        {
        }

        /// <summary>
        /// Writes fixed literals for four settings instead of using defaultattributes;
        /// license_files and all other names are left unchanged.
        /// </summary>
        public void setDefaultAttribute(ConfigNames name)
        {
            switch (name)
            {
                case ConfigNames.use_env: // use_env
                    setAttribute(ConfigNames.use_env, "False");
                    break;
                case ConfigNames.dbg_file_name:
                    setAttribute(ConfigNames.dbg_file_name, Application.CommonAppDataPath + "\\dbg.log");
                    break;
                case ConfigNames.diag_file_loc:
                    setAttribute(ConfigNames.diag_file_loc, Application.CommonAppDataPath);
                    break;
                case ConfigNames.use_service:
                    setAttribute(ConfigNames.use_service, "True");
                    break;
                case ConfigNames.license_files:
                    // nothing
                    break;
            }
        }
        private string getDefaultAttribute(ConfigNames name)
        {
            // Names past the end of the table get an empty string instead of an index error.
            if ((int)name < ConfigFileAccess.defaultattributes.Length)
                return ConfigFileAccess.defaultattributes[(int)name];
            else
                return "";
        }

        public void setAttribute(ConfigNames name, string value)
        {
            setAttribute(ConfigFileAccess.varnames[(int)name], value);
        }

        public void setAttribute(ConfigNames name, string[] value)
        {
            setAttribute(ConfigFileAccess.varnames[(int)name], value);
        }

        public string getAttribute(ConfigNames name)
        {
            // An element with empty text is handled the same as a missing one: both get the
            // default, which is then written and saved. For license_files, whose default is empty,
            // this creates an empty element when none exists.
            string retVal = getAttribute(ConfigFileAccess.varnames[(int)name]);
            if (retVal == "")
            {
                retVal = getDefaultAttribute(name);
                setAttribute(name, retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the text of every matching element in document order, or an empty array if there
        /// are none. It neither throws on duplicates nor applies a default.
        /// </summary>
        public string[] getAttributes(ConfigNames name)
        {
            return getAttributes(ConfigFileAccess.varnames[(int)name]);
        }

        public void deleteAttribute(ConfigNames name)
        {
            // GetElementsByTagName returns a live list, so nodes are removed from the last index
            // down; going forward would shift later nodes into slots already visited. The file is
            // saved even when nothing matched.
            XmlNodeList nodeList = xmldoc.GetElementsByTagName(ConfigFileAccess.varnames[(int)name]);
            for (int i = nodeList.Count - 1; i >= 0; i--)
            {
                XmlNode currnode = nodeList[i];
                currnode.ParentNode.RemoveChild(currnode);
            }
            xmldoc.Save(filename);
        }

        /// <summary>
        /// Appends one element per non-empty string and saves after each one. Existing elements are
        /// kept, so calling this twice with the same one-item array leaves two matching elements,
        /// after which the single-value get and set for that name throw.
        /// </summary>
        private void setAttribute(string name, string[] value)
        {
            foreach (string e in value)
            {
                if (e != "")
                {
                    // The root is the document element, Properties, with or without a declaration.
                    XmlElement root = xmldoc.DocumentElement;
                    XmlElement e1 = xmldoc.CreateElement(name);
                    e1.InnerText = e;
                    root.AppendChild(e1);
                    xmldoc.Save(filename);
                }
            }
        }
        private void setAttribute(string name, string value)
        {
            // The search covers the whole document, not just children of Properties. No match
            // appends a new root child, one match is overwritten in place, and more than one
            // throws without saving.
            XmlNodeList nodeList = xmldoc.GetElementsByTagName(name);
            if (nodeList.Count > 1)
                throw new Exception("More than one " + name + "element found in " + filename);
            else if (nodeList.Count == 0)
            {
                XmlElement root = xmldoc.DocumentElement;
                XmlElement e = xmldoc.CreateElement(name);
                e.InnerText = value;
                root.AppendChild(e);
                xmldoc.Save(filename);

            }
            else
            {
                nodeList[0].InnerText = value;
                xmldoc.Save(filename);
            }

        }

        private string[] getAttributes(string name)
        {
            XmlNodeList nodeList = xmldoc.GetElementsByTagName(name);

            List<string> retVal = new List<string>();
            foreach (XmlNode node in nodeList)
            {
                retVal.Add(node.InnerText);
            }
            return retVal.ToArray();
        }
        private string getAttribute(string name)
        {
            // Returns an empty string both for a missing element and for one with no text, so the
            // public getAttribute cannot tell these cases apart.
            XmlNodeList nodeList = xmldoc.GetElementsByTagName(name);
            if (nodeList.Count > 1)
                throw new Exception("More than one " + name + "element found in " + filename);
            else if (nodeList.Count == 0)
            {
                return "";
            }
            else
            {
                return nodeList[0].InnerText;
            }
        }
    }
}
