namespace Inspector2Installer.GenericWizard
{
    partial class GenericWizardControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericWizardControl));
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.topLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.wizardPanel = new System.Windows.Forms.Panel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.launchButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.dismissPictureBox = new System.Windows.Forms.PictureBox();
            this.screensPanel = new System.Windows.Forms.Panel();
            this.updatePanel = new System.Windows.Forms.Panel();
            this.downloadButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.downloadProgressBar = new System.Windows.Forms.ProgressBar();
            this.cancelButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dismissPictureBox)).BeginInit();
            this.screensPanel.SuspendLayout();
            this.updatePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bgw
            // 
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // topLabel
            // 
            this.topLabel.AutoSize = true;
            this.topLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.topLabel.ForeColor = System.Drawing.Color.Navy;
            this.topLabel.Location = new System.Drawing.Point(250, 11);
            this.topLabel.Name = "topLabel";
            this.topLabel.Size = new System.Drawing.Size(104, 16);
            this.topLabel.TabIndex = 325;
            this.topLabel.Text = "Requirements";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.Navy;
            this.panel2.Location = new System.Drawing.Point(250, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(667, 2);
            this.panel2.TabIndex = 323;
            // 
            // wizardPanel
            // 
            this.wizardPanel.AllowDrop = true;
            this.wizardPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPanel.Location = new System.Drawing.Point(250, 49);
            this.wizardPanel.Name = "wizardPanel";
            this.wizardPanel.Size = new System.Drawing.Size(667, 441);
            this.wizardPanel.TabIndex = 322;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "cw_ca_y1.png");
            this.imageList1.Images.SetKeyName(1, "cw_ca_n1.png");
            // 
            // launchButton
            // 
            this.launchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.launchButton.Location = new System.Drawing.Point(7, 60);
            this.launchButton.Name = "launchButton";
            this.launchButton.Size = new System.Drawing.Size(204, 23);
            this.launchButton.TabIndex = 326;
            this.launchButton.Text = "Launch new installer";
            this.launchButton.UseVisualStyleBackColor = true;
            this.launchButton.Click += new System.EventHandler(this.launchButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point(4, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 13);
            this.label2.TabIndex = 324;
            this.label2.Text = "Update Available";
            // 
            // dismissPictureBox
            // 
            this.dismissPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dismissPictureBox.Image = global::Inspector2Installer.Properties.Resources.deletex;
            this.dismissPictureBox.Location = new System.Drawing.Point(195, 1);
            this.dismissPictureBox.Name = "dismissPictureBox";
            this.dismissPictureBox.Size = new System.Drawing.Size(19, 15);
            this.dismissPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.dismissPictureBox.TabIndex = 321;
            this.dismissPictureBox.TabStop = false;
            this.dismissPictureBox.Click += new System.EventHandler(this.dismissPictureBox_Click);
            // 
            // screensPanel
            // 
            this.screensPanel.BackColor = System.Drawing.Color.White;
            this.screensPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.screensPanel.Controls.Add(this.updatePanel);
            this.screensPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.screensPanel.ForeColor = System.Drawing.Color.Black;
            this.screensPanel.Location = new System.Drawing.Point(0, 0);
            this.screensPanel.Name = "screensPanel";
            this.screensPanel.Size = new System.Drawing.Size(228, 561);
            this.screensPanel.TabIndex = 321;
            // 
            // updatePanel
            // 
            this.updatePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.updatePanel.Controls.Add(this.launchButton);
            this.updatePanel.Controls.Add(this.label2);
            this.updatePanel.Controls.Add(this.dismissPictureBox);
            this.updatePanel.Controls.Add(this.downloadButton);
            this.updatePanel.Controls.Add(this.label1);
            this.updatePanel.Controls.Add(this.downloadProgressBar);
            this.updatePanel.Location = new System.Drawing.Point(3, 464);
            this.updatePanel.Name = "updatePanel";
            this.updatePanel.Size = new System.Drawing.Size(219, 92);
            this.updatePanel.TabIndex = 321;
            this.updatePanel.Visible = false;
            // 
            // downloadButton
            // 
            this.downloadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.downloadButton.Location = new System.Drawing.Point(7, 60);
            this.downloadButton.Name = "downloadButton";
            this.downloadButton.Size = new System.Drawing.Size(204, 23);
            this.downloadButton.TabIndex = 322;
            this.downloadButton.Text = "Download now";
            this.downloadButton.UseVisualStyleBackColor = true;
            this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(4, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(215, 31);
            this.label1.TabIndex = 0;
            this.label1.Text = "A newer version of this install program is available for download.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // downloadProgressBar
            // 
            this.downloadProgressBar.Location = new System.Drawing.Point(7, 60);
            this.downloadProgressBar.Name = "downloadProgressBar";
            this.downloadProgressBar.Size = new System.Drawing.Size(204, 23);
            this.downloadProgressBar.TabIndex = 325;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(832, 526);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 328;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // backButton
            // 
            this.backButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.backButton.Location = new System.Drawing.Point(673, 526);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(75, 23);
            this.backButton.TabIndex = 327;
            this.backButton.Text = "< Back";
            this.backButton.UseVisualStyleBackColor = true;
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // nextButton
            // 
            this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nextButton.Location = new System.Drawing.Point(754, 526);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(75, 23);
            this.nextButton.TabIndex = 326;
            this.nextButton.Text = "Next >";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.Navy;
            this.panel3.Location = new System.Drawing.Point(250, 509);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(667, 2);
            this.panel3.TabIndex = 324;
            // 
            // GenericWizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.topLabel);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.wizardPanel);
            this.Controls.Add(this.screensPanel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.panel3);
            this.Name = "GenericWizardControl";
            this.Size = new System.Drawing.Size(923, 561);
            this.Load += new System.EventHandler(this.GenericWizardControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dismissPictureBox)).EndInit();
            this.screensPanel.ResumeLayout(false);
            this.updatePanel.ResumeLayout(false);
            this.updatePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.BackgroundWorker bgw;
        private System.Windows.Forms.Label topLabel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel wizardPanel;
        public System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button launchButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox dismissPictureBox;
        private System.Windows.Forms.Panel screensPanel;
        private System.Windows.Forms.Panel updatePanel;
        private System.Windows.Forms.Button downloadButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar downloadProgressBar;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Panel panel3;
    }
}
