/*
 * Runs the install on an appliance the user made by hand, at the address the Configure VM screen
 * stored in SharedData.vmIp. It is the Hyper-V install screen without the virtual machine steps:
 * the same task grid, spinner, log link, Resume button and success dialog, with only the four SSH
 * tasks run by InstallHelper. Resume runs the chain again and skips the tasks already marked "yes".
 */
using System.ComponentModel;
using System.Globalization;

namespace Inspector2Installer.Controls
{
    public class InstallCustomControl : InstallHyperVControl
    {
        private string sn = "Install (Custom)";

        public InstallCustomControl()
        {
            InitWizardScreen(sn, "Install");
        }

        public override bool OnShow()
        {
            ih = new InstallHelper(SharedData.appliance.Id, tasks, bgw, SharedData.downloadDir + "\\installlog.txt");

            appIdLlabel.Text = "Appliance ID: " + ApplianceIdControl.GetApplianceDisplayName(SharedData.appliance);

            ih.WriteToLog("Start of install.", false);
            ih.WriteToLog("Installer Version: " + Version.version, true);
            ih.WriteToLog("Culture: " + CultureInfo.CurrentCulture, true);

            AddTask("NDA-STATUS", "Check VM Configuration Status", "Checking VM configuration status...");
            AddTask("NDA-CFG", "Configure Virtual Appliance Settings", "Waiting for Virtual Appliance Settings to be applied (will reboot after)...");
            AddTask("NDA-SRV", "Appliance Services Running", "Waiting on Appliance Services to start (can take up to 5 minutes)...");
            AddTask("NDA-UPD", "Update Virtual Appliance to Latest Version (via Internet)", "Waiting on Virtual Appliance to update itself (can take up to 5 minutes)...");

            foreach (Task task in tasks)
            {
                task.notes = "";
                task.success = "";
            }

            ih.WriteToLog("Settings:", true);
            ih.WriteToLog("  Configuration:", true);
            ih.WriteToLog("    Install Target: " + SharedData.virtualizationTarget, true);
            ih.WriteToLog("    Appliance ID: " + SharedData.appliance.Id, true);
            ih.WriteToLog("    Appliance IP Address: " + SharedData.vmIp, true);
            ih.WriteToLog("    Auto Update: " + SharedData.autoUpdate.ToString(), true);
            ih.WriteToLog("    Update Site: " + SharedData.updateSite, true);

            wizardControl.EnableButton(sn);
            sectionLabel.Font = boldFont;
            wizardControl.SetNextButtonText("Finish");
            wizardControl.SetBackButtonAppearance(true, false);

            SetControls();

            DoInstall();

            return true;
        }

        protected override void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Each step needs the one before it; a failure leaves installSuccess false and the
            // completion handler offers Resume.
            try
            {
                ih.currentTaskIndex = -1;
                ssh = new SshConnection(SharedData.vmIp, "root", "SSH_PASSWORD_PLACEHOLDER");

                if (!ih.CheckVmConfigStatusForLinux(ssh))
                    return;

                if (!ih.RunConfigSetupOnLinux(ssh))
                    return;

                if (!ih.WaitForNdaToStartOnLinux(ssh))
                    return;

                if (!ih.UpdateNdaOnLinux(ssh))
                    return;

                installSuccess = true;
            }
            catch
            {
            }
        }
    }
}
