namespace Inspector2Installer.Controls
{
   partial class ApplianceIdControl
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
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.listBox1 = new System.Windows.Forms.ListBox();
         this.updateSitePanel = new System.Windows.Forms.Panel();
         this.alphaRadioButton = new System.Windows.Forms.RadioButton();
         this.betaRadioButton = new System.Windows.Forms.RadioButton();
         this.productionRadioButton = new System.Windows.Forms.RadioButton();
         this.label1 = new System.Windows.Forms.Label();
         this.updateCheckBox = new System.Windows.Forms.CheckBox();
         this.label5 = new System.Windows.Forms.Label();
         this.groupBox1.SuspendLayout();
         this.updateSitePanel.SuspendLayout();
         this.SuspendLayout();
         // 
         // groupBox1
         // 
         this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
         this.groupBox1.Controls.Add(this.listBox1);
         this.groupBox1.Location = new System.Drawing.Point(6, 43);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new System.Drawing.Size(429, 380);
         this.groupBox1.TabIndex = 45;
         this.groupBox1.TabStop = false;
         this.groupBox1.Text = "Available Appliance IDs";
         // 
         // listBox1
         // 
         this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.listBox1.FormattingEnabled = true;
         this.listBox1.Location = new System.Drawing.Point(3, 16);
         this.listBox1.Name = "listBox1";
         this.listBox1.Size = new System.Drawing.Size(423, 361);
         this.listBox1.Sorted = true;
         this.listBox1.TabIndex = 0;
         // 
         // updateSitePanel
         // 
         this.updateSitePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.updateSitePanel.Controls.Add(this.alphaRadioButton);
         this.updateSitePanel.Controls.Add(this.betaRadioButton);
         this.updateSitePanel.Controls.Add(this.productionRadioButton);
         this.updateSitePanel.Controls.Add(this.label1);
         this.updateSitePanel.Location = new System.Drawing.Point(3, 453);
         this.updateSitePanel.Name = "updateSitePanel";
         this.updateSitePanel.Size = new System.Drawing.Size(429, 41);
         this.updateSitePanel.TabIndex = 47;
         this.updateSitePanel.Visible = false;
         // 
         // alphaRadioButton
         // 
         this.alphaRadioButton.AutoSize = true;
         this.alphaRadioButton.Location = new System.Drawing.Point(218, 8);
         this.alphaRadioButton.Name = "alphaRadioButton";
         this.alphaRadioButton.Size = new System.Drawing.Size(52, 17);
         this.alphaRadioButton.TabIndex = 3;
         this.alphaRadioButton.Text = "Alpha";
         this.alphaRadioButton.UseVisualStyleBackColor = true;
         // 
         // betaRadioButton
         // 
         this.betaRadioButton.AutoSize = true;
         this.betaRadioButton.Location = new System.Drawing.Point(161, 8);
         this.betaRadioButton.Name = "betaRadioButton";
         this.betaRadioButton.Size = new System.Drawing.Size(47, 17);
         this.betaRadioButton.TabIndex = 2;
         this.betaRadioButton.Text = "Beta";
         this.betaRadioButton.UseVisualStyleBackColor = true;
         // 
         // productionRadioButton
         // 
         this.productionRadioButton.AutoSize = true;
         this.productionRadioButton.Checked = true;
         this.productionRadioButton.Location = new System.Drawing.Point(75, 8);
         this.productionRadioButton.Name = "productionRadioButton";
         this.productionRadioButton.Size = new System.Drawing.Size(76, 17);
         this.productionRadioButton.TabIndex = 1;
         this.productionRadioButton.TabStop = true;
         this.productionRadioButton.Text = "Production";
         this.productionRadioButton.UseVisualStyleBackColor = true;
         // 
         // label1
         // 
         this.label1.AutoSize = true;
         this.label1.Location = new System.Drawing.Point(0, 10);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(66, 13);
         this.label1.TabIndex = 0;
         this.label1.Text = "Update Site:";
         // 
         // updateCheckBox
         // 
         this.updateCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.updateCheckBox.AutoSize = true;
         this.updateCheckBox.Checked = true;
         this.updateCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
         this.updateCheckBox.Location = new System.Drawing.Point(6, 430);
         this.updateCheckBox.Name = "updateCheckBox";
         this.updateCheckBox.Size = new System.Drawing.Size(267, 17);
         this.updateCheckBox.TabIndex = 46;
         this.updateCheckBox.Text = "Enable automatic updates for the Virtual Appliance.";
         this.updateCheckBox.UseVisualStyleBackColor = true;
         // 
         // label5
         // 
         this.label5.Location = new System.Drawing.Point(3, 0);
         this.label5.Name = "label5";
         this.label5.Size = new System.Drawing.Size(444, 26);
         this.label5.TabIndex = 44;
         this.label5.Text = "Select the Appliance ID you wish to associate with the Virtual Appliance. Ensure " +
             "that the selected appliance is properly provisioned for the desired features.";
         // 
         // ApplianceIdControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.White;
         this.Controls.Add(this.groupBox1);
         this.Controls.Add(this.updateSitePanel);
         this.Controls.Add(this.updateCheckBox);
         this.Controls.Add(this.label5);
         this.Name = "ApplianceIdControl";
         this.Size = new System.Drawing.Size(657, 526);
         this.groupBox1.ResumeLayout(false);
         this.updateSitePanel.ResumeLayout(false);
         this.updateSitePanel.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.ListBox listBox1;
      private System.Windows.Forms.Panel updateSitePanel;
      private System.Windows.Forms.RadioButton alphaRadioButton;
      private System.Windows.Forms.RadioButton betaRadioButton;
      private System.Windows.Forms.RadioButton productionRadioButton;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.CheckBox updateCheckBox;
      private System.Windows.Forms.Label label5;
   }
}
