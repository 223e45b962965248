using System;
using System.Reflection;
using System.Windows.Forms;

namespace Configure_Fennovik_License_Server
{
    /// <summary>
    /// Help > About: product name, version, copyright, company and description from the
    /// assembly's attributes.
    /// </summary>
    partial class AboutBox1 : Form
    {
        public AboutBox1()
        {
            // InitializeComponent must run first, since it creates the labels and text box that
            // the following lines fill.
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            this.Text = "About " + Application.ProductName;
            this.labelProductName.Text = Application.ProductName;
            this.labelVersion.Text = "Version " + Application.ProductVersion;
            this.labelCopyright.Text = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright;
            this.labelCompanyName.Text = Application.CompanyName;
            this.textBoxDescription.Text = assembly.GetCustomAttribute<AssemblyDescriptionAttribute>().Description;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
