namespace Inspector2Installer.Controls
{
   partial class CredentialsControl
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
         this.pwdTextBox = new System.Windows.Forms.TextBox();
         this.userTextBox = new System.Windows.Forms.TextBox();
         this.pwdLabel = new System.Windows.Forms.Label();
         this.userLabel = new System.Windows.Forms.Label();
         this.label5 = new System.Windows.Forms.Label();
         this.errLabel = new System.Windows.Forms.Label();
         this.bgw = new System.ComponentModel.BackgroundWorker();
         this.loginPanel = new System.Windows.Forms.Panel();
         this.label1 = new System.Windows.Forms.Label();
         this.pictureBox1 = new System.Windows.Forms.PictureBox();
         this.e100Label = new System.Windows.Forms.Label();
         this.loginPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
         this.SuspendLayout();
         // 
         // pwdTextBox
         // 
         this.pwdTextBox.Location = new System.Drawing.Point(72, 55);
         this.pwdTextBox.Name = "pwdTextBox";
         this.pwdTextBox.Size = new System.Drawing.Size(317, 20);
         this.pwdTextBox.TabIndex = 159;
         this.pwdTextBox.UseSystemPasswordChar = true;
         this.pwdTextBox.TextChanged += new System.EventHandler(this.pwdTextBox_TextChanged);
         this.pwdTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pwdTextBox_KeyDown);
         // 
         // userTextBox
         // 
         this.userTextBox.Location = new System.Drawing.Point(72, 29);
         this.userTextBox.Name = "userTextBox";
         this.userTextBox.Size = new System.Drawing.Size(317, 20);
         this.userTextBox.TabIndex = 158;
         this.userTextBox.TextChanged += new System.EventHandler(this.userTextBox_TextChanged);
         // 
         // pwdLabel
         // 
         this.pwdLabel.AutoSize = true;
         this.pwdLabel.Location = new System.Drawing.Point(6, 58);
         this.pwdLabel.Name = "pwdLabel";
         this.pwdLabel.Size = new System.Drawing.Size(56, 13);
         this.pwdLabel.TabIndex = 157;
         this.pwdLabel.Text = "Password:";
         // 
         // userLabel
         // 
         this.userLabel.AutoSize = true;
         this.userLabel.Location = new System.Drawing.Point(6, 32);
         this.userLabel.Name = "userLabel";
         this.userLabel.Size = new System.Drawing.Size(58, 13);
         this.userLabel.TabIndex = 156;
         this.userLabel.Text = "Username:";
         // 
         // label5
         // 
         this.label5.Location = new System.Drawing.Point(3, 0);
         this.label5.Name = "label5";
         this.label5.Size = new System.Drawing.Size(560, 26);
         this.label5.TabIndex = 155;
         this.label5.Text = "Log into your Network Detective account to retrieve a list of available Appliance" +
    " IDs.";
         // 
         // errLabel
         // 
         this.errLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.errLabel.BackColor = System.Drawing.Color.White;
         this.errLabel.ForeColor = System.Drawing.Color.Red;
         this.errLabel.Location = new System.Drawing.Point(69, 86);
         this.errLabel.Name = "errLabel";
         this.errLabel.Size = new System.Drawing.Size(548, 398);
         this.errLabel.TabIndex = 160;
         this.errLabel.Text = "Enter you Network Detective login credentials below in order to get a list of ava" +
    "ilable Appliance IDs associated with your account.";
         // 
         // bgw
         // 
         this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
         this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
         // 
         // loginPanel
         // 
         this.loginPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.loginPanel.Controls.Add(this.label1);
         this.loginPanel.Controls.Add(this.pictureBox1);
         this.loginPanel.Location = new System.Drawing.Point(72, 86);
         this.loginPanel.Name = "loginPanel";
         this.loginPanel.Size = new System.Drawing.Size(545, 398);
         this.loginPanel.TabIndex = 161;
         this.loginPanel.Visible = false;
         // 
         // label1
         // 
         this.label1.AutoSize = true;
         this.label1.ForeColor = System.Drawing.Color.Navy;
         this.label1.Location = new System.Drawing.Point(43, 12);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(94, 13);
         this.label1.TabIndex = 1;
         this.label1.Text = "Attempting log in...";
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
         // e100Label
         // 
         this.e100Label.AutoSize = true;
         this.e100Label.ForeColor = System.Drawing.Color.Red;
         this.e100Label.Location = new System.Drawing.Point(395, 32);
         this.e100Label.Name = "e100Label";
         this.e100Label.Size = new System.Drawing.Size(193, 13);
         this.e100Label.TabIndex = 162;
         this.e100Label.Text = "Expect 100-Continue option is disabled.";
         // 
         // CredentialsControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.White;
         this.Controls.Add(this.loginPanel);
         this.Controls.Add(this.pwdTextBox);
         this.Controls.Add(this.userTextBox);
         this.Controls.Add(this.pwdLabel);
         this.Controls.Add(this.userLabel);
         this.Controls.Add(this.label5);
         this.Controls.Add(this.e100Label);
         this.Controls.Add(this.errLabel);
         this.Name = "CredentialsControl";
         this.Size = new System.Drawing.Size(657, 526);
         this.loginPanel.ResumeLayout(false);
         this.loginPanel.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

      private System.Windows.Forms.TextBox pwdTextBox;
      private System.Windows.Forms.TextBox userTextBox;
      private System.Windows.Forms.Label pwdLabel;
      private System.Windows.Forms.Label userLabel;
      private System.Windows.Forms.Label label5;
      private System.Windows.Forms.Label errLabel;
      private System.ComponentModel.BackgroundWorker bgw;
      private System.Windows.Forms.Panel loginPanel;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.PictureBox pictureBox1;
      private System.Windows.Forms.Label e100Label;
   }
}
