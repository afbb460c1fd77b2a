namespace Inspector2Installer.Controls
{
    partial class RequirementsHypervControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RequirementsHypervControl));
            this.workPanel = new System.Windows.Forms.Panel();
            this.epPictureBox = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.errorsGroupBox = new System.Windows.Forms.GroupBox();
            this.errorTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.vmPictureBox = new System.Windows.Forms.PictureBox();
            this.hvErrorLabel = new System.Windows.Forms.Label();
            this.vmMsgLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.memMsgLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.internetPictureBox = new System.Windows.Forms.PictureBox();
            this.diskLabel = new System.Windows.Forms.Label();
            this.internetErrorLabel = new System.Windows.Forms.Label();
            this.diskMsgLabel = new System.Windows.Forms.Label();
            this.recheckLinkLabel = new System.Windows.Forms.LinkLabel();
            this.hvPsPictureBox = new System.Windows.Forms.PictureBox();
            this.diskLinkLabel = new System.Windows.Forms.LinkLabel();
            this.hvPsErrorLabel = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label7 = new System.Windows.Forms.Label();
            this.hvPictureBox = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.memPictureBox = new System.Windows.Forms.PictureBox();
            this.diskPictureBox = new System.Windows.Forms.PictureBox();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.cpuPictureBox = new System.Windows.Forms.PictureBox();
            this.cpuMsgLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.workPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.epPictureBox)).BeginInit();
            this.errorsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vmPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.internetPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hvPsPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hvPictureBox)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.diskPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpuPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // workPanel
            // 
            this.workPanel.Controls.Add(this.errorsGroupBox);
            this.workPanel.Controls.Add(this.epPictureBox);
            this.workPanel.Controls.Add(this.label4);
            this.workPanel.Controls.Add(this.label5);
            this.workPanel.Controls.Add(this.label8);
            this.workPanel.Controls.Add(this.label12);
            this.workPanel.Controls.Add(this.vmPictureBox);
            this.workPanel.Controls.Add(this.hvErrorLabel);
            this.workPanel.Controls.Add(this.vmMsgLabel);
            this.workPanel.Controls.Add(this.label6);
            this.workPanel.Controls.Add(this.label10);
            this.workPanel.Controls.Add(this.memMsgLabel);
            this.workPanel.Controls.Add(this.label9);
            this.workPanel.Controls.Add(this.internetPictureBox);
            this.workPanel.Controls.Add(this.diskLabel);
            this.workPanel.Controls.Add(this.internetErrorLabel);
            this.workPanel.Controls.Add(this.diskMsgLabel);
            this.workPanel.Controls.Add(this.recheckLinkLabel);
            this.workPanel.Controls.Add(this.hvPsPictureBox);
            this.workPanel.Controls.Add(this.diskLinkLabel);
            this.workPanel.Controls.Add(this.hvPsErrorLabel);
            this.workPanel.Controls.Add(this.linkLabel1);
            this.workPanel.Controls.Add(this.label7);
            this.workPanel.Controls.Add(this.hvPictureBox);
            this.workPanel.Controls.Add(this.panel1);
            this.workPanel.Controls.Add(this.memPictureBox);
            this.workPanel.Controls.Add(this.diskPictureBox);
            this.workPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workPanel.Location = new System.Drawing.Point(0, 0);
            this.workPanel.Name = "workPanel";
            this.workPanel.Size = new System.Drawing.Size(643, 498);
            this.workPanel.TabIndex = 66;
            // 
            // epPictureBox
            // 
            this.epPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("epPictureBox.Image")));
            this.epPictureBox.Location = new System.Drawing.Point(128, 88);
            this.epPictureBox.Name = "epPictureBox";
            this.epPictureBox.Size = new System.Drawing.Size(20, 20);
            this.epPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.epPictureBox.TabIndex = 68;
            this.epPictureBox.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(179, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(284, 13);
            this.label4.TabIndex = 67;
            this.label4.Text = "Requires Powershell allow execution policy of Unrestricted.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(3, 92);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(105, 13);
            this.label5.TabIndex = 66;
            this.label5.Text = "Execution Policy:";
            // 
            // errorsGroupBox
            // 
            this.errorsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.errorsGroupBox.Controls.Add(this.errorTextBox);
            this.errorsGroupBox.Controls.Add(this.cpuMsgLabel);
            this.errorsGroupBox.Controls.Add(this.label3);
            this.errorsGroupBox.Controls.Add(this.cpuPictureBox);
            this.errorsGroupBox.Location = new System.Drawing.Point(34, 298);
            this.errorsGroupBox.Name = "errorsGroupBox";
            this.errorsGroupBox.Size = new System.Drawing.Size(574, 181);
            this.errorsGroupBox.TabIndex = 65;
            this.errorsGroupBox.TabStop = false;
            this.errorsGroupBox.Text = "Error Details";
            this.errorsGroupBox.Visible = false;
            // 
            // errorTextBox
            // 
            this.errorTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.errorTextBox.Location = new System.Drawing.Point(3, 16);
            this.errorTextBox.Multiline = true;
            this.errorTextBox.Name = "errorTextBox";
            this.errorTextBox.ReadOnly = true;
            this.errorTextBox.Size = new System.Drawing.Size(568, 162);
            this.errorTextBox.TabIndex = 0;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(3, 4);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 13);
            this.label8.TabIndex = 57;
            this.label8.Text = "Internet Access:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(3, 48);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(106, 13);
            this.label12.TabIndex = 20;
            this.label12.Text = "Hyper-V Enabled:";
            // 
            // vmPictureBox
            // 
            this.vmPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("vmPictureBox.Image")));
            this.vmPictureBox.Location = new System.Drawing.Point(128, 22);
            this.vmPictureBox.Name = "vmPictureBox";
            this.vmPictureBox.Size = new System.Drawing.Size(20, 20);
            this.vmPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.vmPictureBox.TabIndex = 63;
            this.vmPictureBox.TabStop = false;
            // 
            // hvErrorLabel
            // 
            this.hvErrorLabel.AutoSize = true;
            this.hvErrorLabel.Location = new System.Drawing.Point(178, 48);
            this.hvErrorLabel.Name = "hvErrorLabel";
            this.hvErrorLabel.Size = new System.Drawing.Size(273, 13);
            this.hvErrorLabel.TabIndex = 22;
            this.hvErrorLabel.Text = "Requires Hyper-V Platform feature installed and enabled.";
            // 
            // vmMsgLabel
            // 
            this.vmMsgLabel.AutoSize = true;
            this.vmMsgLabel.Location = new System.Drawing.Point(178, 26);
            this.vmMsgLabel.Name = "vmMsgLabel";
            this.vmMsgLabel.Size = new System.Drawing.Size(207, 13);
            this.vmMsgLabel.TabIndex = 62;
            this.vmMsgLabel.Text = "Requires installation on physical hardware.";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(3, 114);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(54, 13);
            this.label6.TabIndex = 26;
            this.label6.Text = "Memory:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(3, 26);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(115, 13);
            this.label10.TabIndex = 61;
            this.label10.Text = "Hardware Platform:";
            // 
            // memMsgLabel
            // 
            this.memMsgLabel.AutoSize = true;
            this.memMsgLabel.Location = new System.Drawing.Point(178, 114);
            this.memMsgLabel.Name = "memMsgLabel";
            this.memMsgLabel.Size = new System.Drawing.Size(320, 13);
            this.memMsgLabel.TabIndex = 28;
            this.memMsgLabel.Text = "Requires a a minimum 2 GB of allocable RAM for Virtual Machines.";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(3, 136);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(36, 13);
            this.label9.TabIndex = 29;
            this.label9.Text = "Disk:";
            // 
            // internetPictureBox
            // 
            this.internetPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("internetPictureBox.Image")));
            this.internetPictureBox.Location = new System.Drawing.Point(128, 0);
            this.internetPictureBox.Name = "internetPictureBox";
            this.internetPictureBox.Size = new System.Drawing.Size(20, 20);
            this.internetPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.internetPictureBox.TabIndex = 59;
            this.internetPictureBox.TabStop = false;
            // 
            // diskLabel
            // 
            this.diskLabel.AutoSize = true;
            this.diskLabel.ForeColor = System.Drawing.Color.Red;
            this.diskLabel.Location = new System.Drawing.Point(125, 136);
            this.diskLabel.Name = "diskLabel";
            this.diskLabel.Size = new System.Drawing.Size(47, 13);
            this.diskLabel.TabIndex = 30;
            this.diskLabel.Text = "Override";
            this.diskLabel.Visible = false;
            // 
            // internetErrorLabel
            // 
            this.internetErrorLabel.AutoSize = true;
            this.internetErrorLabel.Location = new System.Drawing.Point(178, 4);
            this.internetErrorLabel.Name = "internetErrorLabel";
            this.internetErrorLabel.Size = new System.Drawing.Size(157, 13);
            this.internetErrorLabel.TabIndex = 58;
            this.internetErrorLabel.Text = "Requires access to the internet.";
            // 
            // diskMsgLabel
            // 
            this.diskMsgLabel.AutoSize = true;
            this.diskMsgLabel.Location = new System.Drawing.Point(178, 136);
            this.diskMsgLabel.Name = "diskMsgLabel";
            this.diskMsgLabel.Size = new System.Drawing.Size(203, 13);
            this.diskMsgLabel.TabIndex = 31;
            this.diskMsgLabel.Text = "Requires a minimum of 30 GB disk space.";
            // 
            // recheckLinkLabel
            // 
            this.recheckLinkLabel.AutoSize = true;
            this.recheckLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recheckLinkLabel.Location = new System.Drawing.Point(3, 175);
            this.recheckLinkLabel.Name = "recheckLinkLabel";
            this.recheckLinkLabel.Size = new System.Drawing.Size(139, 13);
            this.recheckLinkLabel.TabIndex = 33;
            this.recheckLinkLabel.TabStop = true;
            this.recheckLinkLabel.Text = "Recheck Requirements";
            this.recheckLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.recheckLinkLabel_LinkClicked);
            // 
            // hvPsPictureBox
            // 
            this.hvPsPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("hvPsPictureBox.Image")));
            this.hvPsPictureBox.Location = new System.Drawing.Point(128, 66);
            this.hvPsPictureBox.Name = "hvPsPictureBox";
            this.hvPsPictureBox.Size = new System.Drawing.Size(20, 20);
            this.hvPsPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.hvPsPictureBox.TabIndex = 56;
            this.hvPsPictureBox.TabStop = false;
            // 
            // diskLinkLabel
            // 
            this.diskLinkLabel.AutoSize = true;
            this.diskLinkLabel.Location = new System.Drawing.Point(178, 149);
            this.diskLinkLabel.Name = "diskLinkLabel";
            this.diskLinkLabel.Size = new System.Drawing.Size(320, 13);
            this.diskLinkLabel.TabIndex = 41;
            this.diskLinkLabel.TabStop = true;
            this.diskLinkLabel.Text = "I already have the Virtual Hard Disks downloaded on this machine.";
            this.diskLinkLabel.Visible = false;
            this.diskLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.diskLinkLabel_LinkClicked);
            // 
            // hvPsErrorLabel
            // 
            this.hvPsErrorLabel.AutoSize = true;
            this.hvPsErrorLabel.Location = new System.Drawing.Point(178, 70);
            this.hvPsErrorLabel.Name = "hvPsErrorLabel";
            this.hvPsErrorLabel.Size = new System.Drawing.Size(324, 13);
            this.hvPsErrorLabel.TabIndex = 55;
            this.hvPsErrorLabel.Text = "Requires Hyper-V Module for Windows Powershell feature installed.";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(179, 175);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(42, 13);
            this.linkLabel1.TabIndex = 46;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Testing";
            this.linkLabel1.Visible = false;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(3, 70);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(121, 13);
            this.label7.TabIndex = 54;
            this.label7.Text = "Hyper-V PS Module:";
            // 
            // hvPictureBox
            // 
            this.hvPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("hvPictureBox.Image")));
            this.hvPictureBox.Location = new System.Drawing.Point(128, 44);
            this.hvPictureBox.Name = "hvPictureBox";
            this.hvPictureBox.Size = new System.Drawing.Size(20, 20);
            this.hvPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.hvPictureBox.TabIndex = 47;
            this.hvPictureBox.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(34, 208);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(574, 70);
            this.panel1.TabIndex = 53;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(14, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(540, 27);
            this.label2.TabIndex = 53;
            this.label2.Text = "We recommend the host system have an i5 or faster processor for dedicated deployments and Xeon server class processors or better for hosts running multiple guest instances.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(14, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 13);
            this.label1.TabIndex = 52;
            this.label1.Text = "CPU Requirements";
            // 
            // memPictureBox
            // 
            this.memPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("memPictureBox.Image")));
            this.memPictureBox.Location = new System.Drawing.Point(128, 110);
            this.memPictureBox.Name = "memPictureBox";
            this.memPictureBox.Size = new System.Drawing.Size(20, 20);
            this.memPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.memPictureBox.TabIndex = 49;
            this.memPictureBox.TabStop = false;
            // 
            // diskPictureBox
            // 
            this.diskPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("diskPictureBox.Image")));
            this.diskPictureBox.Location = new System.Drawing.Point(128, 132);
            this.diskPictureBox.Name = "diskPictureBox";
            this.diskPictureBox.Size = new System.Drawing.Size(20, 20);
            this.diskPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.diskPictureBox.TabIndex = 50;
            this.diskPictureBox.TabStop = false;
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // cpuPictureBox
            // 
            this.cpuPictureBox.Image = global::Inspector2Installer.Properties.Resources.cw_ca_y1;
            this.cpuPictureBox.Location = new System.Drawing.Point(130, 135);
            this.cpuPictureBox.Name = "cpuPictureBox";
            this.cpuPictureBox.Size = new System.Drawing.Size(20, 20);
            this.cpuPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.cpuPictureBox.TabIndex = 71;
            this.cpuPictureBox.TabStop = false;
            this.cpuPictureBox.Visible = false;
            // 
            // cpuMsgLabel
            // 
            this.cpuMsgLabel.AutoSize = true;
            this.cpuMsgLabel.Location = new System.Drawing.Point(180, 139);
            this.cpuMsgLabel.Name = "cpuMsgLabel";
            this.cpuMsgLabel.Size = new System.Drawing.Size(214, 13);
            this.cpuMsgLabel.TabIndex = 70;
            this.cpuMsgLabel.Text = "Requires a minimum of an Intel i5 processor.";
            this.cpuMsgLabel.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(15, 139);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 13);
            this.label3.TabIndex = 69;
            this.label3.Text = "CPU:";
            this.label3.Visible = false;
            // 
            // RequirementsHypervControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.workPanel);
            this.Name = "RequirementsHypervControl";
            this.Size = new System.Drawing.Size(643, 498);
            this.workPanel.ResumeLayout(false);
            this.workPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.epPictureBox)).EndInit();
            this.errorsGroupBox.ResumeLayout(false);
            this.errorsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vmPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.internetPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hvPsPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hvPictureBox)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.diskPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpuPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel workPanel;
        private System.Windows.Forms.PictureBox epPictureBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox errorsGroupBox;
        private System.Windows.Forms.TextBox errorTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.PictureBox vmPictureBox;
        private System.Windows.Forms.Label hvErrorLabel;
        private System.Windows.Forms.Label vmMsgLabel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label memMsgLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.PictureBox internetPictureBox;
        private System.Windows.Forms.Label diskLabel;
        private System.Windows.Forms.Label internetErrorLabel;
        private System.Windows.Forms.Label diskMsgLabel;
        private System.Windows.Forms.LinkLabel recheckLinkLabel;
        private System.Windows.Forms.PictureBox hvPsPictureBox;
        private System.Windows.Forms.LinkLabel diskLinkLabel;
        private System.Windows.Forms.Label hvPsErrorLabel;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.PictureBox hvPictureBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox memPictureBox;
        private System.Windows.Forms.PictureBox diskPictureBox;
        private System.ComponentModel.BackgroundWorker bgw;
        private System.Windows.Forms.Label cpuMsgLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox cpuPictureBox;
    }
}
