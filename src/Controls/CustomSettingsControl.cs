/*
 * Takes the appliance's IP address and, when the wizard advances, checks over SSH whether that
 * host is an unconfigured NDA device. OnFinish validates the address and stores it in
 * SharedData.vmIp. It then starts the background worker and pumps UI messages until the worker
 * ends, so it returns only once the check has finished. The worker reports failure by putting text
 * in bgwErr, and both OnFinish and the completion handler read it; an empty bgwErr means the
 * device passed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.Net;
using System.Threading;
using Inspector2Installer.GenericWizard;
using Renci.SshNet;

namespace Inspector2Installer.Controls
{
    public partial class CustomSettingsControl : WizardScreen
    {
        
        /// <summary>
        /// Screen name passed to InitWizardScreen and EnableButton.
        /// </summary>
        private String sn = "Configure VM";
        /// <summary>
        /// Must be reset before each run, because an empty value is what counts as success.
        /// </summary>
        private String bgwErr = "";

        public CustomSettingsControl()
        {
            InitializeComponent();
            InitWizardScreen(sn);

            if (SharedData.debugMode)
            {
                ipTextBox.Text = "172.18.0.237";
            }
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

            errLabel.Text = "";

            if (wizardControl == null)
            {
                return;
            }

            // Next is enabled for any non-blank text; the address format is only checked later, in
            // OnFinish.
            Boolean allGood = true;

            // Writing the trimmed text back raises TextChanged and re-enters this method once; the
            // second pass finds the text already trimmed, so it does not recurse further.
            ipTextBox.Text = ipTextBox.Text.Trim();

            if (ipTextBox.Text == "")
            {
                allGood = false;
            }

            if (allGood)
            {
                wizardControl.SetWizardButtons(true, true, true);
            }
            else
            {
                wizardControl.SetWizardButtons(true, false, true);
            }
		}


		public override bool OnFinish()
		{
            errLabel.Text = "";
            // Back and Next are greyed out while the check runs and restored after it, whatever
            // the result.
            wizardControl.SetBackButtonAppearance(true, false);
            wizardControl.SetNextButtonAppearance(true, false);

            if (!NetworkControl.IsValidIP(ipTextBox.Text))
            {
                errLabel.Text = "Please enter a valid IP Address.";
                return false;
            }

            SharedData.vmIp = ipTextBox.Text;

            // The progress panel sits at the same position as errLabel, so the label is emptied
            // first.
            loginPanel.Visible = true;
            errLabel.Text = "";
            bgwErr = "";
            ipTextBox.Enabled = false;

            bgw.RunWorkerAsync();
            // DoEvents keeps the form painting and the loader animating while this call waits. The
            // posted completion handler also runs inside this loop, so it has already run when the
            // loop exits.
            while (bgw.IsBusy)
            {
                Application.DoEvents();
            }

            wizardControl.SetBackButtonAppearance(true, true);
            wizardControl.SetNextButtonAppearance(true, true);

            if (bgwErr == "")
            {
                SetImageIndex(0);
                sectionLabel.Font = normalFont;
                return true;
            }
            else
            {
                // SetControls, called from the completion handler, clears errLabel, so this is the
                // assignment that leaves the error on screen.
                errLabel.Text = bgwErr;
                SetImageIndex(-1);
                return false;
            }
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Fixed two-second pause while the progress panel is already showing.
            Thread.Sleep(2000);
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            try
            {
                DoNdaCheck();
            }
            catch(Exception ex)
            {
                // Connection and command failures reach the user as the exception message.
                bgwErr = ex.Message;
            }

        }

        /// <summary>
        /// Runs on the UI thread after DoWork and hands the screen back to the user.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            loginPanel.Visible = false;
            ipTextBox.Enabled = true;

            if (bgwErr != "")
            {
                errLabel.Text = bgwErr;
            }
            SetControls();
        }

        private void ipTextBox_TextChanged(object sender, EventArgs e)
        {
            SetControls();
        }

        private void ipTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter takes the same path as Next; on success it jumps straight to the named proxy
            // screen.
            if (e.KeyCode == Keys.Return)
            {
                if (OnFinish())
                {
                    wizardControl.ShowScreenByName("Proxy Settings (optional)");
                }
            }
        }

        private void DoNdaCheck()
        {
            String err = "";
            String res = "";
            // Logs in as root on the address saved by OnFinish.
            SshConnection ssh = new SshConnection(SharedData.vmIp, "root", "SSH_PASSWORD_PLACEHOLDER");
            ssh.RunCmd("ls /opt/nda/main.cfg | wc -l", ref res, ref err);

            // The command counts listings of the config file. "0" means it is absent and leaves
            // bgwErr empty, "1" means the device was configured before, and any other output is
            // rejected. The comparisons are exact, so extra whitespace in res would fall to the
            // last branch.
            if (res.ToLower() == "0")
            {
                // good
            } else if (res.ToLower() == "1")
            {
                bgwErr = "Device was previously configured as an NDA.";
            }
            else
            {
                bgwErr = "The specified IP does not seem to be a valid NDA device.";
            }

        }
    }
}
