namespace Configure_Fennovik_License_Server
{
    partial class AdvancedOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedOptions));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.rbfolderuse = new System.Windows.Forms.RadioButton();
            this.rbfileuse = new System.Windows.Forms.RadioButton();
            this.btnRemoveOptionFile = new System.Windows.Forms.Button();
            this.btnAddOptionFile = new System.Windows.Forms.Button();
            this.btnEditOptionsFile = new System.Windows.Forms.Button();
            this.btnsisclrlicsettings = new System.Windows.Forms.Button();
            this.btnlmclrlicsettings = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.vendor_port_textbox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbfileorfolder = new System.Windows.Forms.GroupBox();
            this.chkbox_chk_hostid = new System.Windows.Forms.CheckBox();
            this.gbCodemeter = new System.Windows.Forms.GroupBox();
            this.btnUpdateDongleTime = new System.Windows.Forms.Button();
            this.cbInstallCodemeterDetector = new System.Windows.Forms.CheckBox();
            this.gbDiag = new System.Windows.Forms.GroupBox();
            this.btndiaglogdir = new System.Windows.Forms.Button();
            this.btnrmdiagFile = new System.Windows.Forms.Button();
            this.tbdiagfilepath = new System.Windows.Forms.TextBox();
            this.lblDiagFilePath = new System.Windows.Forms.Label();
            this.gbLogFile = new System.Windows.Forms.GroupBox();
            this.btnflexlogdir = new System.Windows.Forms.Button();
            this.btnTrimLogFile = new System.Windows.Forms.Button();
            this.tblogfilepath = new System.Windows.Forms.TextBox();
            this.lblLogFile = new System.Windows.Forms.Label();
            this.rbOverwriteLog = new System.Windows.Forms.RadioButton();
            this.rbAppendLog = new System.Windows.Forms.RadioButton();
            this.gbEnvVars = new System.Windows.Forms.GroupBox();
            this.btnRemoveEnv = new System.Windows.Forms.Button();
            this.rblm = new System.Windows.Forms.RadioButton();
            this.rblmgrd_velroren = new System.Windows.Forms.RadioButton();
            this.rbslbfd = new System.Windows.Forms.RadioButton();
            this.rbslbsls = new System.Windows.Forms.RadioButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gBoptionsfile = new System.Windows.Forms.GroupBox();
            this.tBoptionfilepath = new System.Windows.Forms.TextBox();
            this.gBlicensefile = new System.Windows.Forms.GroupBox();
            this.lbLicenseFiles = new System.Windows.Forms.ListBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbunderderstandclrsetting = new System.Windows.Forms.CheckBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.gBclrlicsettings = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbfileorfolder.SuspendLayout();
            this.gbCodemeter.SuspendLayout();
            this.gbDiag.SuspendLayout();
            this.gbLogFile.SuspendLayout();
            this.gbEnvVars.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.gBoptionsfile.SuspendLayout();
            this.gBlicensefile.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gBclrlicsettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(376, 552);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(295, 552);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Description = "Choose directory to store the flex log file";
            // 
            // rbfolderuse
            // 
            this.rbfolderuse.AutoSize = true;
            this.rbfolderuse.Location = new System.Drawing.Point(96, 19);
            this.rbfolderuse.Name = "rbfolderuse";
            this.rbfolderuse.Size = new System.Drawing.Size(54, 17);
            this.rbfolderuse.TabIndex = 1;
            this.rbfolderuse.TabStop = true;
            this.rbfolderuse.Text = "Folder";
            this.rbfolderuse.UseVisualStyleBackColor = true;
            // 
            // rbfileuse
            // 
            this.rbfileuse.AutoSize = true;
            this.rbfileuse.Location = new System.Drawing.Point(19, 19);
            this.rbfileuse.Name = "rbfileuse";
            this.rbfileuse.Size = new System.Drawing.Size(41, 17);
            this.rbfileuse.TabIndex = 0;
            this.rbfileuse.TabStop = true;
            this.rbfileuse.Text = "File";
            this.rbfileuse.UseVisualStyleBackColor = true;
            // 
            // btnRemoveOptionFile
            // 
            this.btnRemoveOptionFile.Location = new System.Drawing.Point(319, 69);
            this.btnRemoveOptionFile.Name = "btnRemoveOptionFile";
            this.btnRemoveOptionFile.Size = new System.Drawing.Size(92, 36);
            this.btnRemoveOptionFile.TabIndex = 7;
            this.btnRemoveOptionFile.Text = "Remove options file";
            this.btnRemoveOptionFile.UseVisualStyleBackColor = true;
            this.btnRemoveOptionFile.Click += new System.EventHandler(this.btnRemoveOptionFile_Click);
            // 
            // btnAddOptionFile
            // 
            this.btnAddOptionFile.Location = new System.Drawing.Point(319, 27);
            this.btnAddOptionFile.Name = "btnAddOptionFile";
            this.btnAddOptionFile.Size = new System.Drawing.Size(92, 36);
            this.btnAddOptionFile.TabIndex = 6;
            this.btnAddOptionFile.Text = "Add options file";
            this.btnAddOptionFile.UseVisualStyleBackColor = true;
            this.btnAddOptionFile.Click += new System.EventHandler(this.btnAddOptionFile_Click);
            // 
            // btnEditOptionsFile
            // 
            this.btnEditOptionsFile.Location = new System.Drawing.Point(319, 19);
            this.btnEditOptionsFile.Name = "btnEditOptionsFile";
            this.btnEditOptionsFile.Size = new System.Drawing.Size(92, 23);
            this.btnEditOptionsFile.TabIndex = 8;
            this.btnEditOptionsFile.Text = "Edit";
            this.btnEditOptionsFile.UseVisualStyleBackColor = true;
            this.btnEditOptionsFile.Click += new System.EventHandler(this.btnEditOptionsFile_Click);
            // 
            // btnsisclrlicsettings
            // 
            this.btnsisclrlicsettings.Location = new System.Drawing.Point(6, 136);
            this.btnsisclrlicsettings.Name = "btnsisclrlicsettings";
            this.btnsisclrlicsettings.Size = new System.Drawing.Size(92, 23);
            this.btnsisclrlicsettings.TabIndex = 8;
            this.btnsisclrlicsettings.Text = "Clear";
            this.btnsisclrlicsettings.UseVisualStyleBackColor = true;
            this.btnsisclrlicsettings.Click += new System.EventHandler(this.btnclrlicsettings_Click);
            // 
            // btnlmclrlicsettings
            // 
            this.btnlmclrlicsettings.Location = new System.Drawing.Point(6, 174);
            this.btnlmclrlicsettings.Name = "btnlmclrlicsettings";
            this.btnlmclrlicsettings.Size = new System.Drawing.Size(92, 23);
            this.btnlmclrlicsettings.TabIndex = 8;
            this.btnlmclrlicsettings.Text = "Clear";
            this.btnlmclrlicsettings.UseVisualStyleBackColor = true;
            this.btnlmclrlicsettings.Click += new System.EventHandler(this.btnlmclrlicsettings_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(2, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(453, 543);
            this.tabControl1.TabIndex = 15;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.gbfileorfolder);
            this.tabPage1.Controls.Add(this.gbCodemeter);
            this.tabPage1.Controls.Add(this.gbDiag);
            this.tabPage1.Controls.Add(this.gbLogFile);
            this.tabPage1.Controls.Add(this.gbEnvVars);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(445, 517);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Settings";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.vendor_port_textbox);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(8, 454);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(422, 53);
            this.groupBox2.TabIndex = 20;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Vendor Port Settings";
            // 
            // vendor_port_textbox
            // 
            this.vendor_port_textbox.Location = new System.Drawing.Point(112, 19);
            this.vendor_port_textbox.Name = "vendor_port_textbox";
            this.vendor_port_textbox.Size = new System.Drawing.Size(301, 20);
            this.vendor_port_textbox.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "SLBSLS port: ";
            // 
            // gbfileorfolder
            // 
            this.gbfileorfolder.Controls.Add(this.chkbox_chk_hostid);
            this.gbfileorfolder.Controls.Add(this.rbfolderuse);
            this.gbfileorfolder.Controls.Add(this.rbfileuse);
            this.gbfileorfolder.Location = new System.Drawing.Point(8, 384);
            this.gbfileorfolder.Name = "gbfileorfolder";
            this.gbfileorfolder.Size = new System.Drawing.Size(422, 53);
            this.gbfileorfolder.TabIndex = 19;
            this.gbfileorfolder.TabStop = false;
            this.gbfileorfolder.Text = "License Usage Settings";
            // 
            // chkbox_chk_hostid
            // 
            this.chkbox_chk_hostid.AutoSize = true;
            this.chkbox_chk_hostid.Location = new System.Drawing.Point(188, 20);
            this.chkbox_chk_hostid.Name = "chkbox_chk_hostid";
            this.chkbox_chk_hostid.Size = new System.Drawing.Size(104, 17);
            this.chkbox_chk_hostid.TabIndex = 2;
            this.chkbox_chk_hostid.Text = "Verify license file";
            this.chkbox_chk_hostid.UseVisualStyleBackColor = true;
            // 
            // gbCodemeter
            // 
            this.gbCodemeter.Controls.Add(this.btnUpdateDongleTime);
            this.gbCodemeter.Controls.Add(this.cbInstallCodemeterDetector);
            this.gbCodemeter.Location = new System.Drawing.Point(8, 313);
            this.gbCodemeter.Name = "gbCodemeter";
            this.gbCodemeter.Size = new System.Drawing.Size(422, 55);
            this.gbCodemeter.TabIndex = 18;
            this.gbCodemeter.TabStop = false;
            this.gbCodemeter.Text = "CodeMeter Settings";
            // 
            // btnUpdateDongleTime
            // 
            this.btnUpdateDongleTime.Location = new System.Drawing.Point(170, 15);
            this.btnUpdateDongleTime.Name = "btnUpdateDongleTime";
            this.btnUpdateDongleTime.Size = new System.Drawing.Size(170, 23);
            this.btnUpdateDongleTime.TabIndex = 11;
            this.btnUpdateDongleTime.Text = "Update CodeMeter dongle times";
            this.btnUpdateDongleTime.UseVisualStyleBackColor = true;
            this.btnUpdateDongleTime.Click += new System.EventHandler(this.btnUpdateDongleTime_Click);
            // 
            // cbInstallCodemeterDetector
            // 
            this.cbInstallCodemeterDetector.AutoSize = true;
            this.cbInstallCodemeterDetector.Enabled = false;
            this.cbInstallCodemeterDetector.Location = new System.Drawing.Point(9, 19);
            this.cbInstallCodemeterDetector.Name = "cbInstallCodemeterDetector";
            this.cbInstallCodemeterDetector.Size = new System.Drawing.Size(150, 17);
            this.cbInstallCodemeterDetector.TabIndex = 10;
            this.cbInstallCodemeterDetector.Text = "Install CodeMeter detector";
            this.cbInstallCodemeterDetector.UseVisualStyleBackColor = true;
            // 
            // gbDiag
            // 
            this.gbDiag.Controls.Add(this.btndiaglogdir);
            this.gbDiag.Controls.Add(this.btnrmdiagFile);
            this.gbDiag.Controls.Add(this.tbdiagfilepath);
            this.gbDiag.Controls.Add(this.lblDiagFilePath);
            this.gbDiag.Location = new System.Drawing.Point(8, 212);
            this.gbDiag.Name = "gbDiag";
            this.gbDiag.Size = new System.Drawing.Size(422, 95);
            this.gbDiag.TabIndex = 17;
            this.gbDiag.TabStop = false;
            this.gbDiag.Text = "Diagnostics Settings";
            // 
            // btndiaglogdir
            // 
            this.btndiaglogdir.Location = new System.Drawing.Point(170, 60);
            this.btndiaglogdir.Name = "btndiaglogdir";
            this.btndiaglogdir.Size = new System.Drawing.Size(75, 23);
            this.btndiaglogdir.TabIndex = 11;
            this.btndiaglogdir.Text = "Browse...";
            this.btndiaglogdir.UseVisualStyleBackColor = true;
            this.btndiaglogdir.Click += new System.EventHandler(this.btndiaglogdir_Click);
            // 
            // btnrmdiagFile
            // 
            this.btnrmdiagFile.Location = new System.Drawing.Point(264, 60);
            this.btnrmdiagFile.Name = "btnrmdiagFile";
            this.btnrmdiagFile.Size = new System.Drawing.Size(140, 23);
            this.btnrmdiagFile.TabIndex = 10;
            this.btnrmdiagFile.Text = "Remove old diag file entries";
            this.btnrmdiagFile.UseVisualStyleBackColor = true;
            this.btnrmdiagFile.Click += new System.EventHandler(this.btnrmdiagFile_Click);
            // 
            // tbdiagfilepath
            // 
            this.tbdiagfilepath.Location = new System.Drawing.Point(112, 24);
            this.tbdiagfilepath.Name = "tbdiagfilepath";
            this.tbdiagfilepath.Size = new System.Drawing.Size(301, 20);
            this.tbdiagfilepath.TabIndex = 9;
            // 
            // lblDiagFilePath
            // 
            this.lblDiagFilePath.AutoSize = true;
            this.lblDiagFilePath.Location = new System.Drawing.Point(9, 27);
            this.lblDiagFilePath.Name = "lblDiagFilePath";
            this.lblDiagFilePath.Size = new System.Drawing.Size(108, 13);
            this.lblDiagFilePath.TabIndex = 0;
            this.lblDiagFilePath.Text = "Diagnostics file path: ";
            // 
            // gbLogFile
            // 
            this.gbLogFile.Controls.Add(this.btnflexlogdir);
            this.gbLogFile.Controls.Add(this.btnTrimLogFile);
            this.gbLogFile.Controls.Add(this.tblogfilepath);
            this.gbLogFile.Controls.Add(this.lblLogFile);
            this.gbLogFile.Controls.Add(this.rbOverwriteLog);
            this.gbLogFile.Controls.Add(this.rbAppendLog);
            this.gbLogFile.Enabled = false;
            this.gbLogFile.Location = new System.Drawing.Point(8, 91);
            this.gbLogFile.Name = "gbLogFile";
            this.gbLogFile.Size = new System.Drawing.Size(422, 115);
            this.gbLogFile.TabIndex = 16;
            this.gbLogFile.TabStop = false;
            this.gbLogFile.Text = "Log File Settings";
            // 
            // btnflexlogdir
            // 
            this.btnflexlogdir.Location = new System.Drawing.Point(170, 82);
            this.btnflexlogdir.Name = "btnflexlogdir";
            this.btnflexlogdir.Size = new System.Drawing.Size(75, 23);
            this.btnflexlogdir.TabIndex = 9;
            this.btnflexlogdir.Text = "Browse...";
            this.btnflexlogdir.UseVisualStyleBackColor = true;
            this.btnflexlogdir.Click += new System.EventHandler(this.btnflexlogdir_Click);
            // 
            // btnTrimLogFile
            // 
            this.btnTrimLogFile.Location = new System.Drawing.Point(264, 82);
            this.btnTrimLogFile.Name = "btnTrimLogFile";
            this.btnTrimLogFile.Size = new System.Drawing.Size(140, 23);
            this.btnTrimLogFile.TabIndex = 7;
            this.btnTrimLogFile.Text = "Remove old log file entries";
            this.btnTrimLogFile.UseVisualStyleBackColor = true;
            this.btnTrimLogFile.Click += new System.EventHandler(this.btnTrimLogFile_Click);
            // 
            // tblogfilepath
            // 
            this.tblogfilepath.Location = new System.Drawing.Point(112, 48);
            this.tblogfilepath.Name = "tblogfilepath";
            this.tblogfilepath.Size = new System.Drawing.Size(301, 20);
            this.tblogfilepath.TabIndex = 8;
            // 
            // lblLogFile
            // 
            this.lblLogFile.AutoSize = true;
            this.lblLogFile.Location = new System.Drawing.Point(35, 51);
            this.lblLogFile.Name = "lblLogFile";
            this.lblLogFile.Size = new System.Drawing.Size(71, 13);
            this.lblLogFile.TabIndex = 2;
            this.lblLogFile.Text = "Log file path: ";
            // 
            // rbOverwriteLog
            // 
            this.rbOverwriteLog.AutoSize = true;
            this.rbOverwriteLog.Location = new System.Drawing.Point(122, 19);
            this.rbOverwriteLog.Name = "rbOverwriteLog";
            this.rbOverwriteLog.Size = new System.Drawing.Size(103, 17);
            this.rbOverwriteLog.TabIndex = 6;
            this.rbOverwriteLog.TabStop = true;
            this.rbOverwriteLog.Text = "Overwrite log file";
            this.rbOverwriteLog.UseVisualStyleBackColor = true;
            // 
            // rbAppendLog
            // 
            this.rbAppendLog.AutoSize = true;
            this.rbAppendLog.Location = new System.Drawing.Point(9, 19);
            this.rbAppendLog.Name = "rbAppendLog";
            this.rbAppendLog.Size = new System.Drawing.Size(107, 17);
            this.rbAppendLog.TabIndex = 5;
            this.rbAppendLog.TabStop = true;
            this.rbAppendLog.Text = "Append to log file";
            this.rbAppendLog.UseVisualStyleBackColor = true;
            // 
            // gbEnvVars
            // 
            this.gbEnvVars.Controls.Add(this.btnRemoveEnv);
            this.gbEnvVars.Controls.Add(this.rblm);
            this.gbEnvVars.Controls.Add(this.rblmgrd_velroren);
            this.gbEnvVars.Controls.Add(this.rbslbfd);
            this.gbEnvVars.Controls.Add(this.rbslbsls);
            this.gbEnvVars.Location = new System.Drawing.Point(8, 16);
            this.gbEnvVars.Name = "gbEnvVars";
            this.gbEnvVars.Size = new System.Drawing.Size(422, 69);
            this.gbEnvVars.TabIndex = 15;
            this.gbEnvVars.TabStop = false;
            this.gbEnvVars.Text = "Environmental Variables to Set";
            // 
            // btnRemoveEnv
            // 
            this.btnRemoveEnv.Location = new System.Drawing.Point(309, 38);
            this.btnRemoveEnv.Name = "btnRemoveEnv";
            this.btnRemoveEnv.Size = new System.Drawing.Size(104, 23);
            this.btnRemoveEnv.TabIndex = 9;
            this.btnRemoveEnv.Text = "Remove variable";
            this.btnRemoveEnv.UseVisualStyleBackColor = true;
            this.btnRemoveEnv.Click += new System.EventHandler(this.btnRemoveEnv_Click);
            // 
            // rblm
            // 
            this.rblm.AutoSize = true;
            this.rblm.Location = new System.Drawing.Point(160, 41);
            this.rblm.Name = "rblm";
            this.rblm.Size = new System.Drawing.Size(119, 17);
            this.rblm.TabIndex = 8;
            this.rblm.TabStop = true;
            this.rblm.Text = "LM_LICENSE_FILE";
            this.rblm.UseVisualStyleBackColor = true;
            // 
            // rblmgrd_velroren
            // 
            this.rblmgrd_velroren.AutoSize = true;
            this.rblmgrd_velroren.Location = new System.Drawing.Point(160, 18);
            this.rblmgrd_velroren.Name = "rblmgrd_velroren";
            this.rblmgrd_velroren.Size = new System.Drawing.Size(166, 17);
            this.rblmgrd_velroren.TabIndex = 7;
            this.rblmgrd_velroren.TabStop = true;
            this.rblmgrd_velroren.Text = "LMGRD.VELROREN_LICENSE_FILE";
            this.rblmgrd_velroren.UseVisualStyleBackColor = true;
            // 
            // rbslbfd
            // 
            this.rbslbfd.AutoSize = true;
            this.rbslbfd.Location = new System.Drawing.Point(12, 41);
            this.rbslbfd.Name = "rbslbfd";
            this.rbslbfd.Size = new System.Drawing.Size(138, 17);
            this.rbslbfd.TabIndex = 6;
            this.rbslbfd.TabStop = true;
            this.rbslbfd.Text = "SLBFD_LICENSE_FILE";
            this.rbslbfd.UseVisualStyleBackColor = true;
            // 
            // rbslbsls
            // 
            this.rbslbsls.AutoSize = true;
            this.rbslbsls.Location = new System.Drawing.Point(12, 18);
            this.rbslbsls.Name = "rbslbsls";
            this.rbslbsls.Size = new System.Drawing.Size(144, 17);
            this.rbslbsls.TabIndex = 5;
            this.rbslbsls.TabStop = true;
            this.rbslbsls.Text = "SLBSLS_LICENSE_FILE";
            this.rbslbsls.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.gBoptionsfile);
            this.tabPage2.Controls.Add(this.gBlicensefile);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(445, 608);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Options File";
            // 
            // gBoptionsfile
            // 
            this.gBoptionsfile.Controls.Add(this.tBoptionfilepath);
            this.gBoptionsfile.Controls.Add(this.btnEditOptionsFile);
            this.gBoptionsfile.Location = new System.Drawing.Point(9, 248);
            this.gBoptionsfile.Name = "gBoptionsfile";
            this.gBoptionsfile.Size = new System.Drawing.Size(422, 55);
            this.gBoptionsfile.TabIndex = 20;
            this.gBoptionsfile.TabStop = false;
            this.gBoptionsfile.Text = "Options File";
            // 
            // tBoptionfilepath
            // 
            this.tBoptionfilepath.BackColor = System.Drawing.SystemColors.Window;
            this.tBoptionfilepath.Location = new System.Drawing.Point(16, 19);
            this.tBoptionfilepath.Name = "tBoptionfilepath";
            this.tBoptionfilepath.ReadOnly = true;
            this.tBoptionfilepath.Size = new System.Drawing.Size(297, 20);
            this.tBoptionfilepath.TabIndex = 5;
            // 
            // gBlicensefile
            // 
            this.gBlicensefile.Controls.Add(this.lbLicenseFiles);
            this.gBlicensefile.Controls.Add(this.btnAddOptionFile);
            this.gBlicensefile.Controls.Add(this.btnRemoveOptionFile);
            this.gBlicensefile.Location = new System.Drawing.Point(9, 15);
            this.gBlicensefile.Name = "gBlicensefile";
            this.gBlicensefile.Size = new System.Drawing.Size(422, 227);
            this.gBlicensefile.TabIndex = 19;
            this.gBlicensefile.TabStop = false;
            this.gBlicensefile.Text = "License Files";
            // 
            // lbLicenseFiles
            // 
            this.lbLicenseFiles.AllowDrop = true;
            this.lbLicenseFiles.FormattingEnabled = true;
            this.lbLicenseFiles.HorizontalScrollbar = true;
            this.lbLicenseFiles.Location = new System.Drawing.Point(16, 27);
            this.lbLicenseFiles.Name = "lbLicenseFiles";
            this.lbLicenseFiles.Size = new System.Drawing.Size(297, 173);
            this.lbLicenseFiles.TabIndex = 4;
            this.lbLicenseFiles.SelectedIndexChanged += new System.EventHandler(this.lbLicenseFiles_SelectedIndexChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage3.Controls.Add(this.groupBox1);
            this.tabPage3.Controls.Add(this.gBclrlicsettings);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(445, 608);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Reset";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbunderderstandclrsetting);
            this.groupBox1.Controls.Add(this.textBox2);
            this.groupBox1.Controls.Add(this.btnlmclrlicsettings);
            this.groupBox1.Location = new System.Drawing.Point(6, 202);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(422, 212);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Clear LM_LICENSE_FILE License Settings";
            // 
            // rbunderderstandclrsetting
            // 
            this.rbunderderstandclrsetting.AutoSize = true;
            this.rbunderderstandclrsetting.Location = new System.Drawing.Point(6, 134);
            this.rbunderderstandclrsetting.Name = "rbunderderstandclrsetting";
            this.rbunderderstandclrsetting.Size = new System.Drawing.Size(342, 17);
            this.rbunderderstandclrsetting.TabIndex = 12;
            this.rbunderderstandclrsetting.Text = "I understand deleting this setting may affect other non Fennovik products";
            this.rbunderderstandclrsetting.UseVisualStyleBackColor = true;
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.SystemColors.Control;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox2.Location = new System.Drawing.Point(6, 19);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(410, 135);
            this.textBox2.TabIndex = 10;
            this.textBox2.Text = resources.GetString("textBox2.Text");
            // 
            // gBclrlicsettings
            // 
            this.gBclrlicsettings.Controls.Add(this.textBox1);
            this.gBclrlicsettings.Controls.Add(this.btnsisclrlicsettings);
            this.gBclrlicsettings.Location = new System.Drawing.Point(6, 10);
            this.gBclrlicsettings.Name = "gBclrlicsettings";
            this.gBclrlicsettings.Size = new System.Drawing.Size(422, 186);
            this.gBclrlicsettings.TabIndex = 22;
            this.gBclrlicsettings.TabStop = false;
            this.gBclrlicsettings.Text = "Clear Fennovik License Settings";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(6, 19);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(410, 111);
            this.textBox1.TabIndex = 10;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // AdvancedOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(456, 580);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "AdvancedOptions";
            this.ShowIcon = false;
            this.Text = "Advanced Options";
            this.Load += new System.EventHandler(this.AdvancedOptions_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbfileorfolder.ResumeLayout(false);
            this.gbfileorfolder.PerformLayout();
            this.gbCodemeter.ResumeLayout(false);
            this.gbCodemeter.PerformLayout();
            this.gbDiag.ResumeLayout(false);
            this.gbDiag.PerformLayout();
            this.gbLogFile.ResumeLayout(false);
            this.gbLogFile.PerformLayout();
            this.gbEnvVars.ResumeLayout(false);
            this.gbEnvVars.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.gBoptionsfile.ResumeLayout(false);
            this.gBoptionsfile.PerformLayout();
            this.gBlicensefile.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gBclrlicsettings.ResumeLayout(false);
            this.gBclrlicsettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox gbfileorfolder;
        private System.Windows.Forms.CheckBox chkbox_chk_hostid;
        private System.Windows.Forms.RadioButton rbfolderuse;
        private System.Windows.Forms.RadioButton rbfileuse;
        private System.Windows.Forms.GroupBox gbCodemeter;
        private System.Windows.Forms.Button btnUpdateDongleTime;
        private System.Windows.Forms.CheckBox cbInstallCodemeterDetector;
        private System.Windows.Forms.GroupBox gbDiag;
        private System.Windows.Forms.Button btndiaglogdir;
        private System.Windows.Forms.Button btnrmdiagFile;
        private System.Windows.Forms.TextBox tbdiagfilepath;
        private System.Windows.Forms.Label lblDiagFilePath;
        private System.Windows.Forms.GroupBox gbLogFile;
        private System.Windows.Forms.Button btnflexlogdir;
        private System.Windows.Forms.Button btnTrimLogFile;
        private System.Windows.Forms.TextBox tblogfilepath;
        private System.Windows.Forms.Label lblLogFile;
        private System.Windows.Forms.RadioButton rbOverwriteLog;
        private System.Windows.Forms.RadioButton rbAppendLog;
        private System.Windows.Forms.GroupBox gbEnvVars;
        private System.Windows.Forms.Button btnRemoveEnv;
        private System.Windows.Forms.RadioButton rblm;
        private System.Windows.Forms.RadioButton rblmgrd_velroren;
        private System.Windows.Forms.RadioButton rbslbfd;
        private System.Windows.Forms.RadioButton rbslbsls;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ListBox lbLicenseFiles;
        private System.Windows.Forms.TextBox tBoptionfilepath;
        private System.Windows.Forms.Button btnRemoveOptionFile;
        private System.Windows.Forms.Button btnAddOptionFile;
        private System.Windows.Forms.Button btnEditOptionsFile;
        private System.Windows.Forms.GroupBox gBlicensefile;
        private System.Windows.Forms.GroupBox gBoptionsfile;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.GroupBox gBclrlicsettings;
        private System.Windows.Forms.Button btnsisclrlicsettings;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button btnlmclrlicsettings;
        private System.Windows.Forms.CheckBox rbunderderstandclrsetting;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox vendor_port_textbox;
        private System.Windows.Forms.Label label1;
    }
}
