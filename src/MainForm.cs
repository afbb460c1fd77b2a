/*
 * Hosts the installer's wizard. The constructor reads command-line switches into SharedData and
 * chooses the update site and download base URL. It then builds one GenericWizardControl,
 * registers every screen in a fixed order and shows the first one. SharedData.mainForm and
 * SharedData.wc are set before any screen is created, so screens reach the form and the wizard
 * through that shared static state. Cancel and Finish both end in Close(), which runs the closing
 * handler; that handler confirms the exit, raises the download-cancel flag and tells the wizard to
 * close. GetApplianceProducts turns an appliance record's flags into a display product name.
 */
using Ionic.Zip;
using Inspector2Installer.Controls;
using Inspector2Installer.GenericWizard;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;
using Renci.SshNet;
using Renci.SshNet.Common;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Management;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Net;
using System.Security.Principal;
using System.Windows.Forms;

namespace Inspector2Installer
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The single wizard control for the form, also published as SharedData.wc.
        /// </summary>
        public GenericWizardControl wc = null;
        /// <summary>
        /// Set in the constructor to the application base directory (the exe folder), not the
        /// process working directory, and used as the default download directory.
        /// </summary>
        public static string cwd = "";

        /// <summary>
        /// argList is the raw command line passed from Program.Main; switches take effect here
        /// before any screen exists.
        /// </summary>
        public MainForm(List<string> argList)
        {
            InitializeComponent();

            // Makes en-US the default culture for threads in the app domain, so number and date
            // formatting does not follow the user's locale.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");

            // Published first so that anything reading SharedData.mainForm during construction
            // finds this instance.
            SharedData.mainForm = this;

            bool alpha = false;
            bool beta = false;
            bool vf = false;
            int i = 0;
            // Every switch except -v/-V and -vf is matched case-insensitively. i follows the
            // position of arg so that -installdir can read the argument after it.
            foreach (string arg in argList)
            {
                // Exits inside the loop, so switches after -v are never read and no window is
                // shown; version.txt goes to the current working directory.
                if (arg == "-v" || arg == "-V")
                {
                    // Write the version to a text file
                    File.WriteAllText("version.txt", Version.version);
                    Environment.Exit(0);
                }
                else if (arg.ToLower() == "-internal")
                {
                    SharedData.internalMode = true;
                }
                else if (arg.ToLower() == "-alpha")
                {
                    alpha = true;
                }
                else if (arg.ToLower() == "-beta")
                {
                    beta = true;
                }
                else if (arg.ToLower() == "-devmode")
                {
                    SharedData.debugMode = true;
                }
                else if (arg.ToLower() == "-showupdatesites")
                {
                    SharedData.showUpdateSites = true;
                }

                // Checked in its own if chain and with exact case, so -VF is ignored; the exit
                // waits until the loop has finished.
                if (arg == "-vf")
                {
                    vf = true;
                }
                else if (arg.ToLower() == "-installdir")
                {
                    // Takes the following argument as the directory. When nothing follows, the
                    // index lookup throws and the empty catch leaves installDir at its default. A
                    // path that does not exist shows a message and ends the process.
                    try
                    {
                        SharedData.installDir = argList[i + 1];

                        // Confirm the directory exists
                        if (!System.IO.Directory.Exists(SharedData.installDir))
                        {
                            MessageBox.Show("Your requested install diretory " + SharedData.installDir + " does not exist.", "Invalid Install Directory", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            Environment.Exit(0);
                        }
                    }
                    catch
                    {

                    }
                }

                i++;
            }
            
            // Runs after all switches are parsed but before any UI is built; the version file is
            // written to the current working directory.
            if(vf)
            {
                string fileName = "NetworkDetectiveApplianceSetup.txt";
                File.WriteAllText(fileName, "version: " + Version.version);
                Environment.Exit(0);
            }

            // Alpha wins when both -alpha and -beta are given, and production is used when neither
            // is. updateSite is compared again below for the title suffix.
            if (alpha)
            {
                SharedData.updateSite = "alpha";
                SharedData.downloadBaseUrl = Properties.Settings.Default.DownloadSite + "alpha/";
            }
            else if (beta)
            {
                SharedData.updateSite = "beta";
                SharedData.downloadBaseUrl = Properties.Settings.Default.DownloadSite + "beta/";
            }
            else
            {
                SharedData.updateSite = "production";
                SharedData.downloadBaseUrl = Properties.Settings.Default.DownloadSite + "download/";
            }

            Text = "Inspector 2 Installer - v" + Version.version;
            // The designed window size becomes the minimum, so the user can enlarge the form but
            // not shrink it.
            this.MinimumSize = new Size(this.Width, this.Height);

            // Process-wide callback for HTTPS connections made through ServicePointManager: a
            // server certificate is accepted only when validation reports no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback = (send, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            cwd = AppDomain.CurrentDomain.BaseDirectory;

            // Default bundle download directory is this app's exe directory. Can change with -download cmd arg. Additionally user can change in GUI.
            SharedData.downloadDir = cwd;

            // Runs after argument parsing, so -devmode replaces any -installdir value.
            // D:\install-test falls back to the Desktop when it does not exist.
            if (SharedData.debugMode)
            {
				SharedData.installDir = @"D:\install-test";
                SharedData.downloadDir = @"D:\";

                if (!System.IO.Directory.Exists(SharedData.installDir))
                {
                    SharedData.installDir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }
            }

            if (SharedData.updateSite == "alpha")
            {
                this.Text = this.Text + " (alpha mode)";
            }            
            else if (SharedData.updateSite == "beta")
            {
                this.Text = this.Text + " (beta mode)";
            }

            // Both wizard events end in Close(), so every exit goes through
            // MainForm_FormClosing_1.
            wc = new GenericWizardControl();
            wc.OnCancel += CancelClicked;
            wc.OnFinish += FinishClicked;
            wc.Dock = DockStyle.Fill;
            Controls.Add(wc);

            // Assigned before the screens are constructed so their constructors can already use
            // SharedData.wc.
            SharedData.wc = wc;

            // Screens are registered in this sequence, and both the Hyper-V and the VMware screens
            // are always added; SetForTarget is called only after the first screen is shown.
            TargetControl tc = new TargetControl();
            tc.Dock = DockStyle.Fill;
            wc.AddScreen(tc);

            RequirementsHypervControl rhc = new RequirementsHypervControl();
            rhc.Dock = DockStyle.Fill;
            wc.AddScreen(rhc);

            RequirementsVmwareControl rvc = new RequirementsVmwareControl();
            rvc.Dock = DockStyle.Fill;
            wc.AddScreen(rvc);

            CredentialsControl cc = new CredentialsControl();
            cc.Dock = DockStyle.Fill;
            wc.AddScreen(cc);

            ApplianceIdControl aic = new ApplianceIdControl();
            aic.Dock = DockStyle.Fill;
            wc.AddScreen(aic);

            VmwareServerControl vsc = new VmwareServerControl();
            vsc.Dock = DockStyle.Fill;
            wc.AddScreen(vsc);

            VmwareSettingsControl vmc = new VmwareSettingsControl();
            vmc.Dock = DockStyle.Fill;
            wc.AddScreen(vmc);

            VmwareNetworkingControl vnc = new VmwareNetworkingControl();
            vnc.Dock = DockStyle.Fill;
            wc.AddScreen(vnc);

            DownloadVmsControl dlc = new DownloadVmsControl();
            dlc.Dock = DockStyle.Fill;
            wc.AddScreen(dlc);

            InstallFolderControl ifc = new InstallFolderControl();
            ifc.Dock = DockStyle.Fill;
            wc.AddScreen(ifc);

            VsControl vswc = new VsControl();
            vswc.Dock = DockStyle.Fill;
            wc.AddScreen(vswc);

            CustomSettingsControl csc = new CustomSettingsControl();
            csc.Dock = DockStyle.Fill;
            wc.AddScreen(csc);

            NetworkControl nc = new NetworkControl();
            nc.Dock = DockStyle.Fill;
            wc.AddScreen(nc);

            ProxyControl pc = new ProxyControl();
            pc.Dock = DockStyle.Fill;
            wc.AddScreen(pc);

            VerifyHyperVControl vhvc = new VerifyHyperVControl();
            vhvc.Dock = DockStyle.Fill;
            wc.AddScreen(vhvc);

            InstallHyperVControl ihvc = new InstallHyperVControl();
            ihvc.Dock = DockStyle.Fill;
            wc.AddScreen(ihvc);

            InstallCustomControl icc = new InstallCustomControl();
            icc.Dock = DockStyle.Fill;
            wc.AddScreen(icc);

            InstallVmwareControl ivc = new InstallVmwareControl();
            ivc.Dock = DockStyle.Fill;
            wc.AddScreen(ivc);

            wc.SetWizardButtons(false, false, true);
            wc.ReverseButtons();

            wc.ShowFirstScreen();

            tc.sectionLabel.Enabled = true;

            wc.SetForTarget();
        }

        /// <summary>
        /// Sets the result to Cancel. Close() then runs the closing handler, which still asks for
        /// confirmation unless forceClose or debugMode is set.
        /// </summary>
        public void CancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Same close path as cancel but with OK as the result, so a finished install also gets the
        /// exit prompt unless SharedData.forceClose or debugMode is true.
        /// </summary>
        public void FinishClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Returns at most one name: the first true flag wins, in the order Inspector, Detector,
        /// ReportGenerator, ReportServer, Gdpr. An appliance with IsInspector and IsGdpr both true
        /// yields just "Inspector". No flag set, or any exception while reading the flags (a null
        /// appliance included), yields an empty list.
        /// </summary>
        public static List<string> GetApplianceProducts(caltero_na_ws.Appliance a)
        {
            List<string> ret = new List<string>();

            try
            {
                if (a.IsInspector)
                {
                    ret.Add("Inspector");
                }
                else if (a.IsDetector)
                {
                    ret.Add("Cyber Hawk");
                }
                else if (a.IsReportGenerator)
                {
                    ret.Add("Legacy Reporter");
                }
                else if (a.IsReportServer)
                {
                    ret.Add("Reporter");
                }
                else if (a.IsGdpr)
                {
                    ret.Add("Audit Guru");
                }
            }
            catch
            {

            }

            return ret;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!SharedData.forceClose)
            {
                if (MessageBox.Show("Are you sure you want to cancel and exit this program?", "Confirm Cancel", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }

            try
            {
                SharedData.cancelDownload = true;
                wc.OnClose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// This is the handler the designer wires to FormClosing. Unless forceClose or debugMode is
        /// set, answering No cancels the close and changes nothing. Otherwise
        /// SharedData.cancelDownload is set to true and wc.OnClose is called; any exception there
        /// is swallowed so it cannot keep the form open.
        /// </summary>
        private void MainForm_FormClosing_1(object sender, FormClosingEventArgs e)
        {
            if (!SharedData.forceClose && !SharedData.debugMode)
            {
                if (MessageBox.Show("Are you sure you want to cancel and exit this program?", "Confirm Cancel", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }

            try
            {
                SharedData.cancelDownload = true;
                wc.OnClose();
            }
            catch
            {

            }
        }
    }
}
