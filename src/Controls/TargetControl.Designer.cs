using Inspector2Installer.GenericWizard;

namespace Inspector2Installer.Controls
{
    partial class TargetControl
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
            this.customRadioButton = new System.Windows.Forms.RadioButton();
            this.testLinkLabel = new System.Windows.Forms.LinkLabel();
            this.vmwRadioButton = new System.Windows.Forms.RadioButton();
            this.hvRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // customRadioButton
            // 
            this.customRadioButton.AutoSize = true;
            this.customRadioButton.Location = new System.Drawing.Point(7, 317);
            this.customRadioButton.Name = "customRadioButton";
            this.customRadioButton.Size = new System.Drawing.Size(183, 17);
            this.customRadioButton.TabIndex = 48;
            this.customRadioButton.Text = "Manual Configuration (Advanced)";
            this.customRadioButton.UseVisualStyleBackColor = true;
            this.customRadioButton.CheckedChanged += new System.EventHandler(this.customRadioButton_CheckedChanged);
            // 
            // testLinkLabel
            // 
            this.testLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.testLinkLabel.AutoSize = true;
            this.testLinkLabel.Location = new System.Drawing.Point(7, 492);
            this.testLinkLabel.Name = "testLinkLabel";
            this.testLinkLabel.Size = new System.Drawing.Size(37, 13);
            this.testLinkLabel.TabIndex = 47;
            this.testLinkLabel.TabStop = true;
            this.testLinkLabel.Text = "Test...";
            this.testLinkLabel.Visible = false;
            this.testLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.testLinkLabel_LinkClicked);
            // 
            // vmwRadioButton
            // 
            this.vmwRadioButton.AutoSize = true;
            this.vmwRadioButton.Image = global::Inspector2Installer.Properties.Resources.vmware;
            this.vmwRadioButton.Location = new System.Drawing.Point(7, 157);
            this.vmwRadioButton.Name = "vmwRadioButton";
            this.vmwRadioButton.Size = new System.Drawing.Size(403, 102);
            this.vmwRadioButton.TabIndex = 46;
            this.vmwRadioButton.UseVisualStyleBackColor = true;
            this.vmwRadioButton.CheckedChanged += new System.EventHandler(this.vmwRadioButton_CheckedChanged);
            // 
            // hvRadioButton
            // 
            this.hvRadioButton.AutoSize = true;
            this.hvRadioButton.Checked = true;
            this.hvRadioButton.Image = global::Inspector2Installer.Properties.Resources.hyperv;
            this.hvRadioButton.Location = new System.Drawing.Point(7, 4);
            this.hvRadioButton.Name = "hvRadioButton";
            this.hvRadioButton.Size = new System.Drawing.Size(371, 94);
            this.hvRadioButton.TabIndex = 45;
            this.hvRadioButton.TabStop = true;
            this.hvRadioButton.UseVisualStyleBackColor = true;
            this.hvRadioButton.CheckedChanged += new System.EventHandler(this.hvRadioButton_CheckedChanged);
            // 
            // TargetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.customRadioButton);
            this.Controls.Add(this.testLinkLabel);
            this.Controls.Add(this.vmwRadioButton);
            this.Controls.Add(this.hvRadioButton);
            this.Name = "TargetControl";
            this.Size = new System.Drawing.Size(657, 526);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton customRadioButton;
        private System.Windows.Forms.LinkLabel testLinkLabel;
        private System.Windows.Forms.RadioButton vmwRadioButton;
        private System.Windows.Forms.RadioButton hvRadioButton;
    }
}
