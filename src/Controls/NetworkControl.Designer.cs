namespace Inspector2Installer.Controls
{
    partial class NetworkControl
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
            this.dhcpRadioButton = new System.Windows.Forms.RadioButton();
            this.ipLabel = new System.Windows.Forms.Label();
            this.ipTextBox = new System.Windows.Forms.TextBox();
            this.ipPanel = new System.Windows.Forms.Panel();
            this.maskComboBox = new System.Windows.Forms.ComboBox();
            this.maskLabel = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gwLabel = new System.Windows.Forms.Label();
            this.gwTextBox = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.dns1Label = new System.Windows.Forms.Label();
            this.dns1TextBox = new System.Windows.Forms.TextBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.dns2TextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dns2Label = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.errLabel = new System.Windows.Forms.Label();
            this.staticPanel = new System.Windows.Forms.Panel();
            this.staticRadioButton = new System.Windows.Forms.RadioButton();
            this.ipPanel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.staticPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // dhcpRadioButton
            // 
            this.dhcpRadioButton.AutoSize = true;
            this.dhcpRadioButton.Checked = true;
            this.dhcpRadioButton.Location = new System.Drawing.Point(3, 3);
            this.dhcpRadioButton.Name = "dhcpRadioButton";
            this.dhcpRadioButton.Size = new System.Drawing.Size(311, 17);
            this.dhcpRadioButton.TabIndex = 20;
            this.dhcpRadioButton.TabStop = true;
            this.dhcpRadioButton.Text = "Obtain an IP address and DNS servers automatically (DHCP)";
            this.dhcpRadioButton.UseVisualStyleBackColor = true;
            this.dhcpRadioButton.Click += new System.EventHandler(this.dhcpRadioButton_CheckedChanged);
            // 
            // ipLabel
            // 
            this.ipLabel.AutoSize = true;
            this.ipLabel.Location = new System.Drawing.Point(3, 5);
            this.ipLabel.Name = "ipLabel";
            this.ipLabel.Size = new System.Drawing.Size(61, 13);
            this.ipLabel.TabIndex = 0;
            this.ipLabel.Text = "IP Address:";
            // 
            // ipTextBox
            // 
            this.ipTextBox.Location = new System.Drawing.Point(122, 2);
            this.ipTextBox.Name = "ipTextBox";
            this.ipTextBox.Size = new System.Drawing.Size(171, 20);
            this.ipTextBox.TabIndex = 5;
            // 
            // ipPanel
            // 
            this.ipPanel.Controls.Add(this.ipLabel);
            this.ipPanel.Controls.Add(this.ipTextBox);
            this.ipPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ipPanel.Location = new System.Drawing.Point(0, 0);
            this.ipPanel.Name = "ipPanel";
            this.ipPanel.Size = new System.Drawing.Size(301, 25);
            this.ipPanel.TabIndex = 4;
            // 
            // maskComboBox
            // 
            this.maskComboBox.FormattingEnabled = true;
            this.maskComboBox.Location = new System.Drawing.Point(122, 2);
            this.maskComboBox.Name = "maskComboBox";
            this.maskComboBox.Size = new System.Drawing.Size(171, 21);
            this.maskComboBox.TabIndex = 15;
            // 
            // maskLabel
            // 
            this.maskLabel.AutoSize = true;
            this.maskLabel.Location = new System.Drawing.Point(3, 6);
            this.maskLabel.Name = "maskLabel";
            this.maskLabel.Size = new System.Drawing.Size(73, 13);
            this.maskLabel.TabIndex = 0;
            this.maskLabel.Text = "Subnet Mask:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.maskComboBox);
            this.panel3.Controls.Add(this.maskLabel);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 25);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(301, 25);
            this.panel3.TabIndex = 14;
            // 
            // gwLabel
            // 
            this.gwLabel.AutoSize = true;
            this.gwLabel.Location = new System.Drawing.Point(3, 5);
            this.gwLabel.Name = "gwLabel";
            this.gwLabel.Size = new System.Drawing.Size(89, 13);
            this.gwLabel.TabIndex = 0;
            this.gwLabel.Text = "Default Gateway:";
            // 
            // gwTextBox
            // 
            this.gwTextBox.Location = new System.Drawing.Point(122, 2);
            this.gwTextBox.Name = "gwTextBox";
            this.gwTextBox.Size = new System.Drawing.Size(171, 20);
            this.gwTextBox.TabIndex = 20;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.gwLabel);
            this.panel4.Controls.Add(this.gwTextBox);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 50);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(301, 25);
            this.panel4.TabIndex = 19;
            // 
            // dns1Label
            // 
            this.dns1Label.AutoSize = true;
            this.dns1Label.Location = new System.Drawing.Point(3, 5);
            this.dns1Label.Name = "dns1Label";
            this.dns1Label.Size = new System.Drawing.Size(113, 13);
            this.dns1Label.TabIndex = 0;
            this.dns1Label.Text = "Preferred DNS Server:";
            // 
            // dns1TextBox
            // 
            this.dns1TextBox.Location = new System.Drawing.Point(122, 2);
            this.dns1TextBox.Name = "dns1TextBox";
            this.dns1TextBox.Size = new System.Drawing.Size(171, 20);
            this.dns1TextBox.TabIndex = 25;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.dns1Label);
            this.panel5.Controls.Add(this.dns1TextBox);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 75);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(301, 25);
            this.panel5.TabIndex = 24;
            // 
            // dns2TextBox
            // 
            this.dns2TextBox.Location = new System.Drawing.Point(122, 2);
            this.dns2TextBox.Name = "dns2TextBox";
            this.dns2TextBox.Size = new System.Drawing.Size(115, 20);
            this.dns2TextBox.TabIndex = 30;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(243, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "(optional)";
            // 
            // dns2Label
            // 
            this.dns2Label.AutoSize = true;
            this.dns2Label.Location = new System.Drawing.Point(3, 5);
            this.dns2Label.Name = "dns2Label";
            this.dns2Label.Size = new System.Drawing.Size(112, 13);
            this.dns2Label.TabIndex = 0;
            this.dns2Label.Text = "Alternate DNS Server:";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.dns2TextBox);
            this.panel6.Controls.Add(this.label1);
            this.panel6.Controls.Add(this.dns2Label);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 100);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(301, 25);
            this.panel6.TabIndex = 29;
            // 
            // errLabel
            // 
            this.errLabel.AutoSize = true;
            this.errLabel.ForeColor = System.Drawing.Color.DarkRed;
            this.errLabel.Location = new System.Drawing.Point(34, 192);
            this.errLabel.Name = "errLabel";
            this.errLabel.Size = new System.Drawing.Size(329, 13);
            this.errLabel.TabIndex = 22;
            this.errLabel.Text = "All values in RED must be in a valid IP Address form (xxx.xxx.xxx.xxx)";
            this.errLabel.Visible = false;
            // 
            // staticPanel
            // 
            this.staticPanel.Controls.Add(this.panel6);
            this.staticPanel.Controls.Add(this.panel5);
            this.staticPanel.Controls.Add(this.panel4);
            this.staticPanel.Controls.Add(this.panel3);
            this.staticPanel.Controls.Add(this.ipPanel);
            this.staticPanel.Location = new System.Drawing.Point(31, 58);
            this.staticPanel.Name = "staticPanel";
            this.staticPanel.Size = new System.Drawing.Size(301, 131);
            this.staticPanel.TabIndex = 23;
            // 
            // staticRadioButton
            // 
            this.staticRadioButton.AutoSize = true;
            this.staticRadioButton.Location = new System.Drawing.Point(3, 35);
            this.staticRadioButton.Name = "staticRadioButton";
            this.staticRadioButton.Size = new System.Drawing.Size(217, 17);
            this.staticRadioButton.TabIndex = 21;
            this.staticRadioButton.Text = "Use the following network setting (Static)";
            this.staticRadioButton.UseVisualStyleBackColor = true;
            this.staticRadioButton.Click += new System.EventHandler(this.staticRadioButton_CheckedChanged);
            // 
            // NetworkControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dhcpRadioButton);
            this.Controls.Add(this.errLabel);
            this.Controls.Add(this.staticPanel);
            this.Controls.Add(this.staticRadioButton);
            this.Name = "NetworkControl";
            this.Size = new System.Drawing.Size(657, 493);
            this.ipPanel.ResumeLayout(false);
            this.ipPanel.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.staticPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
