namespace Inspector2Installer.Controls
{
    partial class ProxyControl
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
            this.label5 = new System.Windows.Forms.Label();
            this.proxyCheckBox = new System.Windows.Forms.CheckBox();
            this.proxyPanel = new System.Windows.Forms.Panel();
            this.serverLabel = new System.Windows.Forms.Label();
            this.serverTextBox = new System.Windows.Forms.TextBox();
            this.portLabel = new System.Windows.Forms.Label();
            this.portTextBox = new System.Windows.Forms.TextBox();
            this.userLabel = new System.Windows.Forms.Label();
            this.userTextBox = new System.Windows.Forms.TextBox();
            this.pwdLabel = new System.Windows.Forms.Label();
            this.pwdTextBox = new System.Windows.Forms.TextBox();
            this.errLabel = new System.Windows.Forms.Label();
            this.proxyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(523, 26);
            this.label5.TabIndex = 157;
            this.label5.Text = "If the appliance must reach the Internet through a proxy server, enter its settings.";
            // 
            // proxyCheckBox
            // 
            this.proxyCheckBox.AutoSize = true;
            this.proxyCheckBox.Location = new System.Drawing.Point(6, 32);
            this.proxyCheckBox.Name = "proxyCheckBox";
            this.proxyCheckBox.Size = new System.Drawing.Size(131, 17);
            this.proxyCheckBox.TabIndex = 158;
            this.proxyCheckBox.Text = "Use a proxy server";
            this.proxyCheckBox.CheckedChanged += new System.EventHandler(this.proxyCheckBox_CheckedChanged);
            // 
            // proxyPanel
            // 
            this.proxyPanel.Location = new System.Drawing.Point(20, 55);
            this.proxyPanel.Name = "proxyPanel";
            this.proxyPanel.Size = new System.Drawing.Size(400, 115);
            this.proxyPanel.TabIndex = 159;
            // 
            // serverLabel
            // 
            this.serverLabel.AutoSize = true;
            this.serverLabel.Location = new System.Drawing.Point(3, 13);
            this.serverLabel.Name = "serverLabel";
            this.serverLabel.TabIndex = 160;
            this.serverLabel.Text = "Server:";
            // 
            // serverTextBox
            // 
            this.serverTextBox.Location = new System.Drawing.Point(80, 10);
            this.serverTextBox.Name = "serverTextBox";
            this.serverTextBox.Size = new System.Drawing.Size(300, 20);
            this.serverTextBox.TabIndex = 161;
            this.proxyPanel.Controls.Add(this.serverLabel);
            this.proxyPanel.Controls.Add(this.serverTextBox);
            // 
            // portLabel
            // 
            this.portLabel.AutoSize = true;
            this.portLabel.Location = new System.Drawing.Point(3, 39);
            this.portLabel.Name = "portLabel";
            this.portLabel.TabIndex = 162;
            this.portLabel.Text = "Port:";
            // 
            // portTextBox
            // 
            this.portTextBox.Location = new System.Drawing.Point(80, 36);
            this.portTextBox.Name = "portTextBox";
            this.portTextBox.Size = new System.Drawing.Size(300, 20);
            this.portTextBox.TabIndex = 163;
            this.proxyPanel.Controls.Add(this.portLabel);
            this.proxyPanel.Controls.Add(this.portTextBox);
            // 
            // userLabel
            // 
            this.userLabel.AutoSize = true;
            this.userLabel.Location = new System.Drawing.Point(3, 65);
            this.userLabel.Name = "userLabel";
            this.userLabel.TabIndex = 164;
            this.userLabel.Text = "User:";
            // 
            // userTextBox
            // 
            this.userTextBox.Location = new System.Drawing.Point(80, 62);
            this.userTextBox.Name = "userTextBox";
            this.userTextBox.Size = new System.Drawing.Size(300, 20);
            this.userTextBox.TabIndex = 165;
            this.proxyPanel.Controls.Add(this.userLabel);
            this.proxyPanel.Controls.Add(this.userTextBox);
            // 
            // pwdLabel
            // 
            this.pwdLabel.AutoSize = true;
            this.pwdLabel.Location = new System.Drawing.Point(3, 91);
            this.pwdLabel.Name = "pwdLabel";
            this.pwdLabel.TabIndex = 166;
            this.pwdLabel.Text = "Password:";
            // 
            // pwdTextBox
            // 
            this.pwdTextBox.Location = new System.Drawing.Point(80, 88);
            this.pwdTextBox.Name = "pwdTextBox";
            this.pwdTextBox.Size = new System.Drawing.Size(300, 20);
            this.pwdTextBox.TabIndex = 167;
            this.pwdTextBox.UseSystemPasswordChar = true;
            this.proxyPanel.Controls.Add(this.pwdLabel);
            this.proxyPanel.Controls.Add(this.pwdTextBox);
            // 
            // errLabel
            // 
            this.errLabel.ForeColor = System.Drawing.Color.Red;
            this.errLabel.Location = new System.Drawing.Point(100, 175);
            this.errLabel.Name = "errLabel";
            this.errLabel.Size = new System.Drawing.Size(366, 40);
            this.errLabel.TabIndex = 170;
            // 
            // ProxyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.proxyCheckBox);
            this.Controls.Add(this.proxyPanel);
            this.Controls.Add(this.errLabel);
            this.Name = "ProxyControl";
            this.Size = new System.Drawing.Size(529, 370);
            this.proxyPanel.ResumeLayout(false);
            this.proxyPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox proxyCheckBox;
        private System.Windows.Forms.Panel proxyPanel;
        private System.Windows.Forms.Label serverLabel;
        private System.Windows.Forms.TextBox serverTextBox;
        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.TextBox portTextBox;
        private System.Windows.Forms.Label userLabel;
        private System.Windows.Forms.TextBox userTextBox;
        private System.Windows.Forms.Label pwdLabel;
        private System.Windows.Forms.TextBox pwdTextBox;
        private System.Windows.Forms.Label errLabel;
    }
}
