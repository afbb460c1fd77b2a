/*
 * Static waiting screen with an animated loader; SetMsg replaces the text shown beside it.
 */
using System;
using System.Windows.Forms;

namespace Inspector2Installer.Controls
{
    public partial class InitializingControl : UserControl
    {
        public InitializingControl()
        {
            InitializeComponent();
        }

        public void SetMsg(String msg)
        {
            msgLabel.Text = msg;
        }

    }
}
