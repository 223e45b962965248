namespace Configure_Fennovik_License_Server
{
    partial class ShowDiag
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.ExitButton = new System.Windows.Forms.Button();
            this.btnOpenflexlog = new System.Windows.Forms.Button();
            this.tbfind = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnfind = new System.Windows.Forms.Button();
            this.diagInfoText = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAnalyze = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ExitButton
            // 
            this.ExitButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ExitButton.AutoSize = true;
            this.ExitButton.Location = new System.Drawing.Point(730, 17);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(65, 28);
            this.ExitButton.TabIndex = 5;
            this.ExitButton.Text = "Close";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // btnOpenflexlog
            // 
            this.btnOpenflexlog.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOpenflexlog.Location = new System.Drawing.Point(604, 17);
            this.btnOpenflexlog.Name = "btnOpenflexlog";
            this.btnOpenflexlog.Size = new System.Drawing.Size(121, 28);
            this.btnOpenflexlog.TabIndex = 4;
            this.btnOpenflexlog.Text = "Open license log...";
            this.btnOpenflexlog.UseVisualStyleBackColor = true;
            this.btnOpenflexlog.Click += new System.EventHandler(this.btnOpenflexlog_Click);
            // 
            // tbfind
            // 
            this.tbfind.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.tbfind.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbfind.Location = new System.Drawing.Point(12, 17);
            this.tbfind.Name = "tbfind";
            this.tbfind.Size = new System.Drawing.Size(343, 29);
            this.tbfind.TabIndex = 0;
            this.tbfind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbfind_KeyDown);
            // 
            // btnCopy
            // 
            this.btnCopy.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCopy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnCopy.Image = global::Configure_Fennovik_License_Server.Properties.Resources.IDB_BUTTON_COPY;
            this.btnCopy.Location = new System.Drawing.Point(402, 16);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(35, 29);
            this.btnCopy.TabIndex = 2;
            this.toolTip1.SetToolTip(this.btnCopy, "Copies all the text in this box.");
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnfind
            // 
            this.btnfind.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnfind.Image = global::Configure_Fennovik_License_Server.Properties.Resources.Search1;
            this.btnfind.Location = new System.Drawing.Point(361, 17);
            this.btnfind.Name = "btnfind";
            this.btnfind.Size = new System.Drawing.Size(35, 29);
            this.btnfind.TabIndex = 1;
            this.toolTip1.SetToolTip(this.btnfind, "Search");
            this.btnfind.UseVisualStyleBackColor = true;
            this.btnfind.Click += new System.EventHandler(this.btnfind_Click);
            // 
            // diagInfoText
            // 
            this.diagInfoText.BackColor = System.Drawing.SystemColors.Window;
            this.diagInfoText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.diagInfoText.HideSelection = false;
            this.diagInfoText.Location = new System.Drawing.Point(0, 0);
            this.diagInfoText.Multiline = true;
            this.diagInfoText.Name = "diagInfoText";
            this.diagInfoText.ReadOnly = true;
            this.diagInfoText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.diagInfoText.Size = new System.Drawing.Size(807, 408);
            this.diagInfoText.TabIndex = 15;
            this.diagInfoText.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnAnalyze);
            this.panel1.Controls.Add(this.tbfind);
            this.panel1.Controls.Add(this.btnOpenflexlog);
            this.panel1.Controls.Add(this.btnCopy);
            this.panel1.Controls.Add(this.ExitButton);
            this.panel1.Controls.Add(this.btnfind);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 408);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(807, 64);
            this.panel1.TabIndex = 16;
            // 
            // btnAnalyze
            // 
            this.btnAnalyze.Location = new System.Drawing.Point(477, 17);
            this.btnAnalyze.Name = "btnAnalyze";
            this.btnAnalyze.Size = new System.Drawing.Size(121, 28);
            this.btnAnalyze.TabIndex = 3;
            this.btnAnalyze.Text = "Analyze license log...";
            this.btnAnalyze.UseVisualStyleBackColor = true;
            this.btnAnalyze.Visible = false;
            this.btnAnalyze.Click += new System.EventHandler(this.btnAnalyze_Click);
            // 
            // ShowDiag
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(807, 472);
            this.Controls.Add(this.diagInfoText);
            this.Controls.Add(this.panel1);
            this.Name = "ShowDiag";
            this.ShowIcon = false;
            this.Text = "Status";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button ExitButton;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnOpenflexlog;
        private System.Windows.Forms.TextBox tbfind;
        private System.Windows.Forms.Button btnfind;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox diagInfoText;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnAnalyze;
    }
}
