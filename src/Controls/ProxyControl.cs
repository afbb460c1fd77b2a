/*
 * Optional proxy settings for the appliance: whether it uses a proxy, and the proxy's server,
 * port, user and password. OnFinish stores them in SharedData.proxySettings, setting useProxy
 * either way; with the proxy on, server and port must be filled in.
 */
using System;
using Inspector2Installer.GenericWizard;

namespace Inspector2Installer.Controls
{
    public partial class ProxyControl : WizardScreen
    {
        private String sn = "Proxy Settings (optional)";

        public ProxyControl()
        {
            InitializeComponent();
            InitWizardScreen(sn);
            errLabel.Text = "";
        }

        public override bool OnShow()
        {
            wizardControl.EnableButton(sn);
            sectionLabel.Font = boldFont;
            wizardControl.SetNextButtonText("Next >");
            SetControls();
            return base.OnShow();
        }

        public void SetControls()
        {
            if (wizardControl == null)
            {
                return;
            }

            proxyPanel.Enabled = proxyCheckBox.Checked;
            wizardControl.SetWizardButtons(true, true, true);
        }

        public override bool OnFinish()
        {
            errLabel.Text = "";

            if (proxyCheckBox.Checked && (serverTextBox.Text.Trim() == "" || portTextBox.Text.Trim() == ""))
            {
                errLabel.Text = "Please enter the proxy server and port.";
                SetImageIndex(-1);
                return false;
            }

            SharedData.proxySettings.useProxy = proxyCheckBox.Checked;
            SharedData.proxySettings.server = serverTextBox.Text.Trim();
            SharedData.proxySettings.port = portTextBox.Text.Trim();
            SharedData.proxySettings.user = userTextBox.Text.Trim();
            SharedData.proxySettings.pwd = pwdTextBox.Text;

            SetImageIndex(0);
            sectionLabel.Font = normalFont;
            return true;
        }

        private void proxyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetControls();
        }
    }
}
