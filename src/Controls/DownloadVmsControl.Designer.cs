namespace Inspector2Installer.Controls
{
    partial class DownloadVmsControl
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
            this.label1 = new System.Windows.Forms.Label();
            this.browseButton = new System.Windows.Forms.Button();
            this.downloadTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.downloadPanel = new System.Windows.Forms.Panel();
            this.msgLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.statusLabel = new System.Windows.Forms.Label();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.errLabel = new System.Windows.Forms.Label();
            this.downloadPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(139, 13);
            this.label1.TabIndex = 160;
            this.label1.Text = "Install Package Status:";
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(465, 44);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(75, 23);
            this.browseButton.TabIndex = 159;
            this.browseButton.Text = "Browse";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // downloadTextBox
            // 
            this.downloadTextBox.Location = new System.Drawing.Point(113, 46);
            this.downloadTextBox.Name = "downloadTextBox";
            this.downloadTextBox.ReadOnly = true;
            this.downloadTextBox.Size = new System.Drawing.Size(346, 20);
            this.downloadTextBox.TabIndex = 158;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(444, 30);
            this.label4.TabIndex = 157;
            this.label4.Text = "Select the folder to download the VM images. If you have previously downloaded the images, select the folder where they reside.  Press Next to begin the download (if needed).";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(1, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 13);
            this.label2.TabIndex = 156;
            this.label2.Text = "Download Folder:";
            // 
            // downloadPanel
            // 
            this.downloadPanel.Controls.Add(this.msgLabel);
            this.downloadPanel.Controls.Add(this.pictureBox1);
            this.downloadPanel.Location = new System.Drawing.Point(151, 90);
            this.downloadPanel.Name = "downloadPanel";
            this.downloadPanel.Size = new System.Drawing.Size(503, 60);
            this.downloadPanel.TabIndex = 162;
            this.downloadPanel.Visible = false;
            // 
            // msgLabel
            // 
            this.msgLabel.AutoSize = true;
            this.msgLabel.ForeColor = System.Drawing.Color.Navy;
            this.msgLabel.Location = new System.Drawing.Point(43, 12);
            this.msgLabel.Name = "msgLabel";
            this.msgLabel.Size = new System.Drawing.Size(118, 13);
            this.msgLabel.TabIndex = 1;
            this.msgLabel.Text = "Download in progress...";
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
            // statusLabel
            // 
            this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.ForeColor = System.Drawing.Color.Red;
            this.statusLabel.Location = new System.Drawing.Point(148, 100);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(443, 50);
            this.statusLabel.TabIndex = 161;
            this.statusLabel.Text = "Not Downloaded";
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.WorkerSupportsCancellation = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // errLabel
            // 
            this.errLabel.ForeColor = System.Drawing.Color.Red;
            this.errLabel.Location = new System.Drawing.Point(3, 170);
            this.errLabel.Name = "errLabel";
            this.errLabel.Size = new System.Drawing.Size(651, 91);
            this.errLabel.TabIndex = 163;
            this.errLabel.Text = "Errror: ";
            this.errLabel.Visible = false;
            // 
            // DownloadVmsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.downloadTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.downloadPanel);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.errLabel);
            this.Name = "DownloadVmsControl";
            this.Size = new System.Drawing.Size(664, 494);
            this.downloadPanel.ResumeLayout(false);
            this.downloadPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.TextBox downloadTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel downloadPanel;
        private System.Windows.Forms.Label msgLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label statusLabel;
        private System.ComponentModel.BackgroundWorker bgw;
        private System.Windows.Forms.Label errLabel;
    }
}
