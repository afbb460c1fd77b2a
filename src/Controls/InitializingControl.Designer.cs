namespace Inspector2Installer.Controls
{
    partial class InitializingControl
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
            this.msgLabel = new System.Windows.Forms.Label();
            this.waitingPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.waitingPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // msgLabel
            // 
            this.msgLabel.AutoSize = true;
            this.msgLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.msgLabel.Location = new System.Drawing.Point(41, 12);
            this.msgLabel.Name = "msgLabel";
            this.msgLabel.Size = new System.Drawing.Size(179, 16);
            this.msgLabel.TabIndex = 2;
            this.msgLabel.Text = "Gathering requirement data...";
            // 
            // waitingPictureBox
            // 
            this.waitingPictureBox.Image = global::Inspector2Installer.Properties.Resources.ajax_loader;
            this.waitingPictureBox.Location = new System.Drawing.Point(3, 3);
            this.waitingPictureBox.Name = "waitingPictureBox";
            this.waitingPictureBox.Size = new System.Drawing.Size(35, 35);
            this.waitingPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.waitingPictureBox.TabIndex = 3;
            this.waitingPictureBox.TabStop = false;
            // 
            // InitializingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.waitingPictureBox);
            this.Controls.Add(this.msgLabel);
            this.Name = "InitializingControl";
            this.Size = new System.Drawing.Size(529, 370);
            ((System.ComponentModel.ISupportInitialize)(this.waitingPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox waitingPictureBox;
        private System.Windows.Forms.Label msgLabel;
    }
}
