/*
 * A small dialog telling the user the appliance is installed; its Close button only closes the
 * dialog.
 */
using System;
using System.Windows.Forms;

namespace Inspector2Installer
{
    public partial class SuccessForm : Form
    {
        public SuccessForm()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
