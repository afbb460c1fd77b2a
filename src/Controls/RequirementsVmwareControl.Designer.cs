using Inspector2Installer.GenericWizard;

namespace Inspector2Installer.Controls
{
    partial class RequirementsVmwareControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RequirementsVmwareControl));
            this.label3 = new System.Windows.Forms.Label();
            this.err65Panel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.install651LinkLabel = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.internetErrLabel = new System.Windows.Forms.Label();
            this.internetPictureBox = new System.Windows.Forms.PictureBox();
            this.internetErrorLabel = new System.Windows.Forms.Label();
            this.pcliPanel = new System.Windows.Forms.Panel();
            this.pcliPictureBox = new System.Windows.Forms.PictureBox();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.vmwareInstallLinkLabel = new System.Windows.Forms.LinkLabel();
            this.label12 = new System.Windows.Forms.Label();
            this.pcliErrorLabel = new System.Windows.Forms.Label();
            this.recheckLinkLabel = new System.Windows.Forms.LinkLabel();
            this.workPanel = new System.Windows.Forms.Panel();
            this.err65Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.internetPictureBox)).BeginInit();
            this.pcliPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcliPictureBox)).BeginInit();
            this.workPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(0, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(427, 32);
            this.label3.TabIndex = 109;
            this.label3.Text = "If you just downloaded and installed the VMware PowerCLI package, it might requir" +
    "e rebooting your machine before it registers as installed.";
            // 
            // err65Panel
            // 
            this.err65Panel.Controls.Add(this.label1);
            this.err65Panel.Controls.Add(this.install651LinkLabel);
            this.err65Panel.Controls.Add(this.label2);
            this.err65Panel.Location = new System.Drawing.Point(178, 45);
            this.err65Panel.Name = "err65Panel";
            this.err65Panel.Size = new System.Drawing.Size(433, 121);
            this.err65Panel.TabIndex = 111;
            this.err65Panel.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(159, 13);
            this.label1.TabIndex = 88;
            this.label1.Text = "Known PowerCLI 6.5 Issue";
            // 
            // install651LinkLabel
            // 
            this.install651LinkLabel.AutoSize = true;
            this.install651LinkLabel.Location = new System.Drawing.Point(0, 82);
            this.install651LinkLabel.Name = "install651LinkLabel";
            this.install651LinkLabel.Size = new System.Drawing.Size(146, 13);
            this.install651LinkLabel.TabIndex = 324;
            this.install651LinkLabel.TabStop = true;
            this.install651LinkLabel.Text = "How to install PowerCLI 6.5.1";
            this.install651LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.install651LinkLabel_LinkClicked);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(0, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(412, 62);
            this.label2.TabIndex = 109;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(189, 13);
            this.label4.TabIndex = 88;
            this.label4.Text = "Important PowerCLI Information:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(3, 4);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 13);
            this.label8.TabIndex = 320;
            this.label8.Text = "Internet Access:";
            // 
            // internetErrLabel
            // 
            this.internetErrLabel.AutoSize = true;
            this.internetErrLabel.ForeColor = System.Drawing.Color.Red;
            this.internetErrLabel.Location = new System.Drawing.Point(336, 4);
            this.internetErrLabel.Name = "internetErrLabel";
            this.internetErrLabel.Size = new System.Drawing.Size(115, 13);
            this.internetErrLabel.TabIndex = 323;
            this.internetErrLabel.Text = "Memory Error Message";
            // 
            // internetPictureBox
            // 
            this.internetPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("internetPictureBox.Image")));
            this.internetPictureBox.Location = new System.Drawing.Point(128, 0);
            this.internetPictureBox.Name = "internetPictureBox";
            this.internetPictureBox.Size = new System.Drawing.Size(20, 20);
            this.internetPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.internetPictureBox.TabIndex = 322;
            this.internetPictureBox.TabStop = false;
            // 
            // internetErrorLabel
            // 
            this.internetErrorLabel.AutoSize = true;
            this.internetErrorLabel.Location = new System.Drawing.Point(178, 4);
            this.internetErrorLabel.Name = "internetErrorLabel";
            this.internetErrorLabel.Size = new System.Drawing.Size(157, 13);
            this.internetErrorLabel.TabIndex = 321;
            this.internetErrorLabel.Text = "Requires access to the internet.";
            // 
            // pcliPanel
            // 
            this.pcliPanel.Controls.Add(this.label4);
            this.pcliPanel.Controls.Add(this.label3);
            this.pcliPanel.Location = new System.Drawing.Point(178, 45);
            this.pcliPanel.Name = "pcliPanel";
            this.pcliPanel.Size = new System.Drawing.Size(433, 121);
            this.pcliPanel.TabIndex = 110;
            this.pcliPanel.Visible = false;
            // 
            // pcliPictureBox
            // 
            this.pcliPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pcliPictureBox.Image")));
            this.pcliPictureBox.Location = new System.Drawing.Point(128, 22);
            this.pcliPictureBox.Name = "pcliPictureBox";
            this.pcliPictureBox.Size = new System.Drawing.Size(20, 20);
            this.pcliPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pcliPictureBox.TabIndex = 96;
            this.pcliPictureBox.TabStop = false;
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // vmwareInstallLinkLabel
            // 
            this.vmwareInstallLinkLabel.AutoSize = true;
            this.vmwareInstallLinkLabel.Location = new System.Drawing.Point(468, 26);
            this.vmwareInstallLinkLabel.Name = "vmwareInstallLinkLabel";
            this.vmwareInstallLinkLabel.Size = new System.Drawing.Size(122, 13);
            this.vmwareInstallLinkLabel.TabIndex = 108;
            this.vmwareInstallLinkLabel.TabStop = true;
            this.vmwareInstallLinkLabel.Text = "Download PowerCLI 6.3";
            this.vmwareInstallLinkLabel.Visible = false;
            this.vmwareInstallLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.vmwareInstallLinkLabel_LinkClicked);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(3, 26);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(87, 13);
            this.label12.TabIndex = 87;
            this.label12.Text = "PowerCLI 6.3:";
            // 
            // pcliErrorLabel
            // 
            this.pcliErrorLabel.AutoSize = true;
            this.pcliErrorLabel.Location = new System.Drawing.Point(178, 26);
            this.pcliErrorLabel.Name = "pcliErrorLabel";
            this.pcliErrorLabel.Size = new System.Drawing.Size(289, 13);
            this.pcliErrorLabel.TabIndex = 88;
            this.pcliErrorLabel.Text = "Requires VMware vSphere PowerCLI 6.3 or higher installed.";
            // 
            // recheckLinkLabel
            // 
            this.recheckLinkLabel.AutoSize = true;
            this.recheckLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recheckLinkLabel.Location = new System.Drawing.Point(3, 59);
            this.recheckLinkLabel.Name = "recheckLinkLabel";
            this.recheckLinkLabel.Size = new System.Drawing.Size(139, 13);
            this.recheckLinkLabel.TabIndex = 94;
            this.recheckLinkLabel.TabStop = true;
            this.recheckLinkLabel.Text = "Recheck Requirements";
            this.recheckLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.recheckLinkLabel_LinkClicked);
            // 
            // workPanel
            // 
            this.workPanel.Controls.Add(this.err65Panel);
            this.workPanel.Controls.Add(this.label8);
            this.workPanel.Controls.Add(this.internetErrLabel);
            this.workPanel.Controls.Add(this.internetPictureBox);
            this.workPanel.Controls.Add(this.internetErrorLabel);
            this.workPanel.Controls.Add(this.pcliPanel);
            this.workPanel.Controls.Add(this.vmwareInstallLinkLabel);
            this.workPanel.Controls.Add(this.label12);
            this.workPanel.Controls.Add(this.pcliErrorLabel);
            this.workPanel.Controls.Add(this.recheckLinkLabel);
            this.workPanel.Controls.Add(this.pcliPictureBox);
            this.workPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workPanel.Location = new System.Drawing.Point(0, 0);
            this.workPanel.Name = "workPanel";
            this.workPanel.Size = new System.Drawing.Size(643, 498);
            this.workPanel.TabIndex = 88;
            // 
            // RequirementsVmwareControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.workPanel);
            this.Name = "RequirementsVmwareControl";
            this.Size = new System.Drawing.Size(643, 498);
            this.err65Panel.ResumeLayout(false);
            this.err65Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.internetPictureBox)).EndInit();
            this.pcliPanel.ResumeLayout(false);
            this.pcliPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcliPictureBox)).EndInit();
            this.workPanel.ResumeLayout(false);
            this.workPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel err65Panel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel install651LinkLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label internetErrLabel;
        private System.Windows.Forms.PictureBox internetPictureBox;
        private System.Windows.Forms.Label internetErrorLabel;
        private System.Windows.Forms.Panel pcliPanel;
        private System.Windows.Forms.PictureBox pcliPictureBox;
        private System.ComponentModel.BackgroundWorker bgw;
        private System.Windows.Forms.LinkLabel vmwareInstallLinkLabel;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label pcliErrorLabel;
        private System.Windows.Forms.LinkLabel recheckLinkLabel;
        private System.Windows.Forms.Panel workPanel;
    }
}
