namespace Inspector2Installer.Controls
{
    partial class CustomSettingsControl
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
            this.loginPanel = new System.Windows.Forms.Panel();
            this.progressLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ipTextBox = new System.Windows.Forms.TextBox();
            this.userLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.errLabel = new System.Windows.Forms.Label();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.loginPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // loginPanel
            // 
            this.loginPanel.Controls.Add(this.progressLabel);
            this.loginPanel.Controls.Add(this.pictureBox1);
            this.loginPanel.Location = new System.Drawing.Point(72, 71);
            this.loginPanel.Name = "loginPanel";
            this.loginPanel.Size = new System.Drawing.Size(364, 40);
            this.loginPanel.TabIndex = 160;
            this.loginPanel.Visible = false;
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.ForeColor = System.Drawing.Color.Navy;
            this.progressLabel.Location = new System.Drawing.Point(43, 12);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(187, 13);
            this.progressLabel.TabIndex = 1;
            this.progressLabel.Text = "Testing connection to the Appliance...";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Inspector2Installer.Properties.Resources.ajax_loader;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(37, 36);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // ipTextBox
            // 
            this.ipTextBox.Location = new System.Drawing.Point(72, 45);
            this.ipTextBox.Name = "ipTextBox";
            this.ipTextBox.Size = new System.Drawing.Size(366, 20);
            this.ipTextBox.TabIndex = 159;
            this.ipTextBox.TextChanged += new System.EventHandler(this.ipTextBox_TextChanged);
            this.ipTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ipTextBox_KeyDown);
            // 
            // userLabel
            // 
            this.userLabel.AutoSize = true;
            this.userLabel.Location = new System.Drawing.Point(6, 48);
            this.userLabel.Name = "userLabel";
            this.userLabel.Size = new System.Drawing.Size(61, 13);
            this.userLabel.TabIndex = 158;
            this.userLabel.Text = "IP Address:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(523, 26);
            this.label5.TabIndex = 157;
            this.label5.Text = "Please ensure the required Virtual Machine is installed and powered on.  Enter the IP address of the NDA device. ";
            // 
            // errLabel
            // 
            this.errLabel.ForeColor = System.Drawing.Color.Red;
            this.errLabel.Location = new System.Drawing.Point(72, 71);
            this.errLabel.Name = "errLabel";
            this.errLabel.Size = new System.Drawing.Size(366, 110);
            this.errLabel.TabIndex = 161;
            this.errLabel.Text = "label1";
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // CustomSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.loginPanel);
            this.Controls.Add(this.ipTextBox);
            this.Controls.Add(this.userLabel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.errLabel);
            this.Name = "CustomSettingsControl";
            this.Size = new System.Drawing.Size(529, 370);
            this.loginPanel.ResumeLayout(false);
            this.loginPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel loginPanel;
        private System.Windows.Forms.Label progressLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox ipTextBox;
        private System.Windows.Forms.Label userLabel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label errLabel;
        private System.ComponentModel.BackgroundWorker bgw;
    }
}
