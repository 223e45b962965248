namespace Configure_Fennovik_License_Server
{
    partial class CMInfo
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
            this.txtMachineInfo = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtMachineInfo
            // 
            this.txtMachineInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMachineInfo.Location = new System.Drawing.Point(12, 12);
            this.txtMachineInfo.Multiline = true;
            this.txtMachineInfo.Name = "txtMachineInfo";
            this.txtMachineInfo.ReadOnly = true;
            this.txtMachineInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtMachineInfo.Size = new System.Drawing.Size(460, 300);
            this.txtMachineInfo.TabIndex = 0;
            this.txtMachineInfo.WordWrap = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.Location = new System.Drawing.Point(204, 320);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // CMInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 355);
            this.Controls.Add(this.txtMachineInfo);
            this.Controls.Add(this.btnClose);
            this.Name = "CMInfo";
            this.ShowIcon = false;
            this.Text = "Machine information";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtMachineInfo;
        private System.Windows.Forms.Button btnClose;
    }
}
