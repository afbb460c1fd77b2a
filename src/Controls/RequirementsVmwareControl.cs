/*
 * Checks, on a background worker, whether VMware PowerCLI can be loaded into PowerShell and
 * whether the bundle checksum file can be downloaded, then shows a tick or a cross for each.
 * PowerCLI is tried first as a snap-in and, only if that fails, as a module whose version text is
 * checked. The results are stored in SharedData flags, and SetControls turns them into icons, help
 * panels and wizard button states. The first OnShow starts the worker. Later visits only redraw
 * from the stored flags, and the recheck link runs the worker again. While the worker runs, the
 * InitializingControl overlay replaces the work panel and shows progress text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;

namespace Inspector2Installer.Controls
{
    public partial class RequirementsVmwareControl : Inspector2Installer.GenericWizard.WizardScreen
    {
        /// <summary>
        /// Progress overlay added on top of the designer controls. It is made visible when a check
        /// starts and hidden when the worker completes.
        /// </summary>
        private InitializingControl ic;
        public RequirementsVmwareControl()
        {
            InitializeComponent();

            // Clears the designer's placeholder text so no error text shows before the first check
            // finishes.
            internetErrLabel.Text = "";

            ic = new InitializingControl();
            ic.Dock = DockStyle.Fill;
            Controls.Add(ic);

            InitWizardScreen(sn, "Checking Minimum Installation Requirements for VMware", sn);
        }

        string sn = "Requirements (VMware)";

        /// <summary>
        /// Error text from the last checksum download, shown by SetControls when the internet check
        /// fails. The recheck link resets it.
        /// </summary>
        string internetErrMsg = "";
        /// <summary>
        /// True only when the module import worked but Get-PowerCLIVersion did not give exactly one
        /// line containing "vmware powercli". It chooses err65Panel over pcliPanel.
        /// </summary>
        bool errorOn65 = false;

        /// <summary>
        /// Makes OnShow run the checks only on the first visit, so returning to this screen does
        /// not repeat the PowerShell and network work.
        /// </summary>
        bool ranChecks = false;

        /// <summary>
        /// Runs on the worker thread, so it touches no controls and sends its status text through
        /// ReportProgress.
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Both flags start false, so any exception below leaves the check counted as failed,
            // including on a recheck.
            SharedData.vmwareUsingModules = false;
            SharedData.vmwarePowerCli = false;

            try
            {
                errorOn65 = false;

                bgw.ReportProgress(0, "Checking for PowerCLI...");
                // If RunScript throws, vmwarePowerCli is not set and the empty catch moves on to
                // the module attempt.
                PowerShellUtil.RunScript("Add-PSSnapin -Name VMware.VimAutomation.Core");

                SharedData.vmwarePowerCli = true;
            }
            catch (Exception)
            {

            }

            if (!SharedData.vmwarePowerCli)
            {
                try
                {
                    SharedData.vmwarePowerCli = false;

                    bgw.ReportProgress(0, "Checking for PowerCLI...");
                    // Importing and then removing the module is a probe: if it throws,
                    // vmwareUsingModules stays false and the message goes to vmware-error.txt.
                    PowerShellUtil.RunScript("Import-Module VMware.VimAutomation.Core; Remove-Module VMware.VimAutomation.Core");
                    SharedData.vmwareUsingModules = true;

                    // The thread cultures are set to en-US before the version query, whose output
                    // is compared with English text below.
                    List<string> lst = PowerShellUtil.RunScript("[Threading.Thread]::CurrentThread.CurrentUICulture = 'en-US'; [Threading.Thread]::CurrentThread.CurrentCulture = 'en-US'; Import-Module VMware.VimAutomation.Core -ErrorAction SilentlyContinue; Get-PowerCLIVersion | select UserFriendlyVersion");
                    // Relative path, so the file lands in the process's current working directory; a
                    // folder that cannot be written leaves the file out.
                    try { File.WriteAllLines("vmware-version.txt", lst.ToArray()); } catch { }
                    // After lowercasing, a single line containing "VMware PowerCLI" passes. An
                    // empty list, or two lines, sets errorOn65 instead.
                    if ((lst.Count == 1) && (lst[0].ToLower().Contains("vmware powercli")))
                    {
                        SharedData.vmwarePowerCli = true;
                    }
                    else
                    {
                        errorOn65 = true;
                    }

                }
                catch (Exception ex)
                {
                    try { File.WriteAllText("vmware-error.txt", ex.Message); } catch { }
                }
            }


            try
            {
                SharedData.internetPassed = false;
                bgw.ReportProgress(0, "Downloading chksum file...");

                byte[] data;
                string url = SharedData.downloadBaseUrl + "Inspector2-VMware.chksum";
                using (WebClient wb = new WebClient())
                    data = wb.DownloadData(url);
                // The downloaded text is trimmed before it is stored. Whitespace-only content
                // counts as a failure with a fixed message, while an exception's own message is
                // kept for display.
                SharedData.bundleChksumVmware = System.Text.Encoding.UTF8.GetString(data).Trim();
                if (SharedData.bundleChksumVmware != "")
                    SharedData.internetPassed = true;
                else
                    internetErrMsg = "Failed to download bundle chksum.";
            }
            catch (Exception ex)
            {
                internetErrMsg = ex.Message;
            }
        }

        /// <summary>
        /// Runs on the UI thread and passes the status string sent as UserState to the overlay.
        /// </summary>
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ic.SetMsg(e.UserState as string);
        }

        /// <summary>
        /// Swaps the overlay for the work panel and redraws. Exceptions are swallowed so that
        /// ShowInitializingControl(false) always runs.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                ic.Visible = false;
                workPanel.Visible = true;

                SetControls();
            }
            catch { }

            SharedData.wc.ShowInitializingControl(false);
        }

        /// <summary>
        /// screenCompleted starts true and each failed check clears it. The result decides whether
        /// Next is enabled and whether image index 0 or -1 is set.
        /// </summary>
        public void SetControls()
        {
            screenCompleted = true;

            if (SharedData.vmwarePowerCli)
                pcliPictureBox.Image = Properties.Resources.cw_ca_y1;
            else
            {
                screenCompleted = false;
                pcliPictureBox.Image = Properties.Resources.deletex;
            }



            if (SharedData.vmwarePowerCli)
            {
                vmwareInstallLinkLabel.Visible = false;
                pcliPanel.Visible = false;
            }
            else
            {
                vmwareInstallLinkLabel.Visible = true;
                // pcliPanel and err65Panel sit at the same spot. When PowerCLI is missing,
                // err65Panel shows if errorOn65 is set, and otherwise pcliPanel shows.
                pcliPanel.Visible = (errorOn65 == false);
            }


            err65Panel.Visible = errorOn65;



            if (SharedData.internetPassed)
            {
                internetPictureBox.Image = Properties.Resources.cw_ca_y1;
                internetErrLabel.Text = "";
            }
            else
            {
                screenCompleted = false;
                internetPictureBox.Image = Properties.Resources.deletex;
                internetErrLabel.Text = internetErrMsg;
            }

            SharedData.wc.SetBackButtonAppearance(true, true);


            if (screenCompleted)
            {
                recheckLinkLabel.Visible = false;
                wizardControl.SetWizardButtons(true, true, true);
                SetImageIndex(0);
            }
            else
            {
                wizardControl.SetWizardButtons(true, false, true);
                SetImageIndex(-1);
            }
        }

        /// <summary>
        /// Disables Next and Back and hides workPanel, which holds this link, so it cannot be
        /// clicked again while the worker is busy.
        /// </summary>
        private void recheckLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            internetErrMsg = "";

            SharedData.wc.SetNextButtonAppearance(true, false);
            SharedData.wc.SetBackButtonAppearance(true, false);
            screenCompleted = false;

            ic.Visible = true;
            workPanel.Visible = false;


            bgw.RunWorkerAsync();
        }

        public override bool OnShow()
        {
            wizardControl.EnableButton(sn);

            sectionLabel.Font = boldFont;
            wizardControl.SetNextButtonText("Next >");

            if (!ranChecks)
            {
                RunRequirementChecks();
                ranChecks = true;
            }
            else
                SetControls();

            return base.OnShow();
        }

        /// <summary>
        /// Reuses the recheck handler, which ignores its sender and event arguments, so nulls are
        /// passed.
        /// </summary>
        public void RunRequirementChecks()
        {
            recheckLinkLabel_LinkClicked(null, null);
        }

        /// <summary>
        /// Opens the download in the default browser, then tells the user to install it and use the
        /// recheck link.
        /// </summary>
        private void vmwareInstallLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://downloads.example/download/VMware-PowerCLI-6.3.0-3737840.exe");
            MessageBox.Show("The download of the VMware Power CLI should have been initiated in your default browser. Please install it after it is downloaded. Once installed, force a requirements recheck by clicking the 'Recheck Requirements' link on this screen.", "VMware Power CLI Download and Install");
        }

        private void install651LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://blogs.vmware.com/PowerCLI/2017/05/powercli-6-5-1-install-walkthrough.html");
        }
    }
}
