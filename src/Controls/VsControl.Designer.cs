namespace Inspector2Installer.Controls
{
    partial class VsControl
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
            this.existingRadioButton = new System.Windows.Forms.RadioButton();
            this.existingComboBox = new System.Windows.Forms.ComboBox();
            this.newRadioButton = new System.Windows.Forms.RadioButton();
            this.nicLabel = new System.Windows.Forms.Label();
            this.nicComboBox = new System.Windows.Forms.ComboBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.errLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(523, 26);
            this.label5.TabIndex = 150;
            this.label5.Text = "Choose the external virtual switch the virtual machine will use, or create a new one.";
            // 
            // existingRadioButton
            // 
            this.existingRadioButton.AutoSize = true;
            this.existingRadioButton.Checked = true;
            this.existingRadioButton.Location = new System.Drawing.Point(6, 35);
            this.existingRadioButton.Name = "existingRadioButton";
            this.existingRadioButton.Size = new System.Drawing.Size(197, 17);
            this.existingRadioButton.TabIndex = 151;
            this.existingRadioButton.TabStop = true;
            this.existingRadioButton.Text = "Use an existing external virtual switch";
            this.existingRadioButton.CheckedChanged += new System.EventHandler(this.choice_Changed);
            // 
            // existingComboBox
            // 
            this.existingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.existingComboBox.Location = new System.Drawing.Point(26, 58);
            this.existingComboBox.Name = "existingComboBox";
            this.existingComboBox.Size = new System.Drawing.Size(400, 21);
            this.existingComboBox.TabIndex = 152;
            this.existingComboBox.SelectedIndexChanged += new System.EventHandler(this.choice_Changed);
            // 
            // newRadioButton
            // 
            this.newRadioButton.AutoSize = true;
            this.newRadioButton.Location = new System.Drawing.Point(6, 95);
            this.newRadioButton.Name = "newRadioButton";
            this.newRadioButton.Size = new System.Drawing.Size(197, 17);
            this.newRadioButton.TabIndex = 153;
            this.newRadioButton.Text = "Create a new external virtual switch";
            this.newRadioButton.CheckedChanged += new System.EventHandler(this.choice_Changed);
            // 
            // nicLabel
            // 
            this.nicLabel.AutoSize = true;
            this.nicLabel.Location = new System.Drawing.Point(26, 121);
            this.nicLabel.Name = "nicLabel";
            this.nicLabel.Size = new System.Drawing.Size(50, 13);
            this.nicLabel.TabIndex = 154;
            this.nicLabel.Text = "Adapter:";
            // 
            // nicComboBox
            // 
            this.nicComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.nicComboBox.Location = new System.Drawing.Point(100, 118);
            this.nicComboBox.Name = "nicComboBox";
            this.nicComboBox.Size = new System.Drawing.Size(326, 21);
            this.nicComboBox.TabIndex = 155;
            this.nicComboBox.SelectedIndexChanged += new System.EventHandler(this.choice_Changed);
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(26, 148);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(70, 13);
            this.nameLabel.TabIndex = 156;
            this.nameLabel.Text = "Switch Name:";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(100, 145);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(326, 20);
            this.nameTextBox.TabIndex = 157;
            this.nameTextBox.Text = "Inspector External";
            this.nameTextBox.TextChanged += new System.EventHandler(this.choice_Changed);
            // 
            // errLabel
            // 
            this.errLabel.ForeColor = System.Drawing.Color.Red;
            this.errLabel.Location = new System.Drawing.Point(26, 175);
            this.errLabel.Name = "errLabel";
            this.errLabel.Size = new System.Drawing.Size(400, 40);
            this.errLabel.TabIndex = 158;
            // 
            // VsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.existingRadioButton);
            this.Controls.Add(this.existingComboBox);
            this.Controls.Add(this.newRadioButton);
            this.Controls.Add(this.nicLabel);
            this.Controls.Add(this.nicComboBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.errLabel);
            this.Name = "VsControl";
            this.Size = new System.Drawing.Size(529, 370);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton existingRadioButton;
        private System.Windows.Forms.ComboBox existingComboBox;
        private System.Windows.Forms.RadioButton newRadioButton;
        private System.Windows.Forms.Label nicLabel;
        private System.Windows.Forms.ComboBox nicComboBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label errLabel;
    }
}
