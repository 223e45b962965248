/*
 * Shows a dialog listing a license service's name, lmgrd path and log file, followed by the full
 * text of each license file named in its registry entry. A button copies the report to the
 * clipboard. The constructor builds the whole report once from the HKLM subkey it is given, and
 * nothing refreshes it afterwards.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Security.Principal;
using System.Security.AccessControl;

namespace Configure_Fennovik_License_Server
{
	public class ShowDiagFlex : Form
	{
		private IContainer components = null;
		private Button ExitButton;
		private ListBox DiagInfoBox;
		private Button btnCopy;
		/// <summary>
		/// Builds the copyable report as lines separated by Environment.NewLine. It leaves out the
		/// separator and time-stamp lines shown in the list box and keeps only the license file
		/// path before each file's contents.
		/// </summary>
		private string clipboardtxt = "";

		public ShowDiagFlex(string service_name_, string reg2check)
		{
			InitializeComponent();

			string myLmgrd = "";
			string myLicense = "";
			string myLog = "";

            RegistryKey rkey = Registry.LocalMachine.OpenSubKey(reg2check);
            // Only three value names are read. Any that is absent leaves its string empty, so the
            // matching report line ends with nothing after its text.
            foreach (string Valuename in rkey.GetValueNames())
            {
                if (Valuename == "Lmgrd")
                {
                    myLmgrd = rkey.GetValue(Valuename).ToString();
                }
                if (Valuename == "License")
                {
                    myLicense = rkey.GetValue(Valuename).ToString();
                }
                if (Valuename == "LMGRD_LOG_FILE")
                {
                    myLog = rkey.GetValue(Valuename).ToString();
                }
            }
            rkey.Close();
            DiagInfoBox.Items.Add("The service is called " + service_name_);
            clipboardtxt += "The service is called " + service_name_ + Environment.NewLine;
            DiagInfoBox.Items.Add("The following lmgrd is being used " + myLmgrd);
            clipboardtxt += "The following lmgrd is being used " + myLmgrd + Environment.NewLine;
            DiagInfoBox.Items.Add("The log file is located here " + myLog);
            clipboardtxt += "The log file is located here " + myLog + Environment.NewLine;
		// License may hold several paths separated by semicolons; empty pieces, such as the one
		// after a trailing semicolon, are skipped.
		string[] sArray = myLicense.Split(';');
		foreach (string licfile in sArray)
		{
			if (licfile.Length != 0)
			{
				readLicFile(licfile);
			}
		}		
		}
		private void ExitButton_Click(System.Object sender, System.EventArgs e)
		{
			DiagInfoBox.Dispose();
			this.Close();
		}

        private void btnCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetDataObject(clipboardtxt);
        }
        private void readLicFile(string Lic)
		{
			// A missing file triggers a warning and is left out, and the remaining files are still
			// read.
			if (! File.Exists(Lic))
			{
				MessageBox.Show("The following file " + Lic + " does not exist", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			using(StreamReader sr = File.OpenText(Lic))
			{
                DiagInfoBox.Items.Add("########################################################");
				DiagInfoBox.Items.Add("(" + DateTime.Now.ToLongTimeString() + ")  " + Lic + " contains the following:");
                clipboardtxt += Lic + Environment.NewLine;
                DiagInfoBox.Items.Add("########################################################");
				DiagInfoBox.Items.Add(" ");
				string s;
				while ((s = sr.ReadLine()) != null)
				{
					DiagInfoBox.Items.Add(s);
                    clipboardtxt += s + Environment.NewLine;
				}
				sr.Close();
				sr.Dispose();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.ExitButton = new System.Windows.Forms.Button();
			this.DiagInfoBox = new System.Windows.Forms.ListBox();
			this.btnCopy = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ExitButton
			// 
			this.ExitButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.ExitButton.AutoSize = true;
			this.ExitButton.Location = new System.Drawing.Point(259, 398);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(145, 28);
			this.ExitButton.TabIndex = 1;
			this.ExitButton.Text = "Close";
			this.ExitButton.UseVisualStyleBackColor = true;
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// DiagInfoBox
			// 
			this.DiagInfoBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.DiagInfoBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.DiagInfoBox.FormattingEnabled = true;
			this.DiagInfoBox.HorizontalScrollbar = true;
			this.DiagInfoBox.Location = new System.Drawing.Point(12, 12);
			this.DiagInfoBox.Name = "DiagInfoBox";
			this.DiagInfoBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.DiagInfoBox.Size = new System.Drawing.Size(736, 368);
			this.DiagInfoBox.TabIndex = 2;
			// 
			// btnCopy
			// 
			this.btnCopy.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCopy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnCopy.Image = global::Configure_Fennovik_License_Server.Properties.Resources.IDB_BUTTON_COPY;
			this.btnCopy.Location = new System.Drawing.Point(433, 398);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(33, 28);
			this.btnCopy.TabIndex = 10;
			this.btnCopy.UseVisualStyleBackColor = true;
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// ShowDiagFlex
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(760, 448);
			this.Controls.Add(this.btnCopy);
			this.Controls.Add(this.DiagInfoBox);
			this.Controls.Add(this.ExitButton);
			this.Name = "ShowDiagFlex";
			this.ShowIcon = false;
			this.Text = "Details";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
