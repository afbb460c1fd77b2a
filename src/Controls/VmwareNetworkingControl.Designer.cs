namespace Inspector2Installer.Controls
{
    partial class VmwareNetworkingControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VmwareNetworkingControl));
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.evsLabel = new System.Windows.Forms.Label();
            this.refreshLinkLabel = new System.Windows.Forms.LinkLabel();
            this.errLabel = new System.Windows.Forms.Label();
            this.pgComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.existingPanel = new System.Windows.Forms.Panel();
            this.progressLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.loginPanel = new System.Windows.Forms.Panel();
            this.externalPanel = new System.Windows.Forms.Panel();
            this.existingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.loginPanel.SuspendLayout();
            this.externalPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // evsLabel
            // 
            this.evsLabel.AutoSize = true;
            this.evsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.evsLabel.Location = new System.Drawing.Point(4, 6);
            this.evsLabel.Name = "evsLabel";
            this.evsLabel.Size = new System.Drawing.Size(107, 13);
            this.evsLabel.TabIndex = 39;
            this.evsLabel.Text = "External Port Groups:";
            // 
            // refreshLinkLabel
            // 
            this.refreshLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.refreshLinkLabel.AutoSize = true;
            this.refreshLinkLabel.Location = new System.Drawing.Point(575, 6);
            this.refreshLinkLabel.Name = "refreshLinkLabel";
            this.refreshLinkLabel.Size = new System.Drawing.Size(44, 13);
            this.refreshLinkLabel.TabIndex = 54;
            this.refreshLinkLabel.TabStop = true;
            this.refreshLinkLabel.Text = "Refresh";
            this.refreshLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.refreshLinkLabel_LinkClicked);
            // 
            // errLabel
            // 
            this.errLabel.ForeColor = System.Drawing.Color.Red;
            this.errLabel.Location = new System.Drawing.Point(29, 140);
            this.errLabel.Name = "errLabel";
            this.errLabel.Size = new System.Drawing.Size(530, 157);
            this.errLabel.TabIndex = 156;
            this.errLabel.Text = "All fields are required.";
            this.errLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pgComboBox
            // 
            this.pgComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pgComboBox.FormattingEnabled = true;
            this.pgComboBox.Location = new System.Drawing.Point(117, 3);
            this.pgComboBox.Name = "pgComboBox";
            this.pgComboBox.Size = new System.Drawing.Size(452, 21);
            this.pgComboBox.TabIndex = 50;
            this.pgComboBox.SelectedIndexChanged += new System.EventHandler(this.pgComboBox_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Navy;
            this.label4.Location = new System.Drawing.Point(3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(133, 15);
            this.label4.TabIndex = 43;
            this.label4.Text = "External Port Group";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(22, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(597, 68);
            this.label1.TabIndex = 37;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // existingPanel
            // 
            this.existingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.existingPanel.Controls.Add(this.evsLabel);
            this.existingPanel.Controls.Add(this.refreshLinkLabel);
            this.existingPanel.Controls.Add(this.pgComboBox);
            this.existingPanel.Location = new System.Drawing.Point(25, 110);
            this.existingPanel.Name = "existingPanel";
            this.existingPanel.Size = new System.Drawing.Size(650, 29);
            this.existingPanel.TabIndex = 53;
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.ForeColor = System.Drawing.Color.Navy;
            this.progressLabel.Location = new System.Drawing.Point(43, 12);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(124, 13);
            this.progressLabel.TabIndex = 1;
            this.progressLabel.Text = "Connecting to VMware...";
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
            // loginPanel
            // 
            this.loginPanel.Controls.Add(this.progressLabel);
            this.loginPanel.Controls.Add(this.pictureBox1);
            this.loginPanel.Location = new System.Drawing.Point(142, 140);
            this.loginPanel.Name = "loginPanel";
            this.loginPanel.Size = new System.Drawing.Size(417, 40);
            this.loginPanel.TabIndex = 155;
            this.loginPanel.Visible = false;
            // 
            // externalPanel
            // 
            this.externalPanel.Controls.Add(this.loginPanel);
            this.externalPanel.Controls.Add(this.label4);
            this.externalPanel.Controls.Add(this.label1);
            this.externalPanel.Controls.Add(this.existingPanel);
            this.externalPanel.Controls.Add(this.errLabel);
            this.externalPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.externalPanel.Location = new System.Drawing.Point(0, 0);
            this.externalPanel.Name = "externalPanel";
            this.externalPanel.Size = new System.Drawing.Size(692, 336);
            this.externalPanel.TabIndex = 60;
            // 
            // VmwareNetworkingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.externalPanel);
            this.Name = "VmwareNetworkingControl";
            this.Size = new System.Drawing.Size(692, 511);
            this.existingPanel.ResumeLayout(false);
            this.existingPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.loginPanel.ResumeLayout(false);
            this.loginPanel.PerformLayout();
            this.externalPanel.ResumeLayout(false);
            this.externalPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.BackgroundWorker bgw;
        private System.Windows.Forms.Label evsLabel;
        private System.Windows.Forms.LinkLabel refreshLinkLabel;
        private System.Windows.Forms.Label errLabel;
        private System.Windows.Forms.ComboBox pgComboBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel existingPanel;
        private System.Windows.Forms.Label progressLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel loginPanel;
        private System.Windows.Forms.Panel externalPanel;
    }
}
