/*
 * Checks whether this host meets the Hyper-V install requirements, then shows a pass or fail image
 * per check and an error list. OnShow decides whether to rerun the checks, and
 * recheckLinkLabel_LinkClicked starts bgw. bgw_DoWork runs on a worker thread and writes every
 * result into SharedData, along with switch, adapter and VM lists that later screens read; it also
 * fills the error-message fields. When bgw_RunWorkerCompleted fires, SetControls reads those
 * results on the UI thread, sets screenCompleted and enables or disables the wizard buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Management;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Inspector2Installer.Controls
{
    public partial class RequirementsHypervControl : Inspector2Installer.GenericWizard.WizardScreen
    {
        /// <summary>
        /// Overlay shown over workPanel while the checks run; the constructor docks it to fill the
        /// control.
        /// </summary>
        InitializingControl ic;
        /// <summary>
        /// Used both as the screen name given to InitWizardScreen and as the key passed to
        /// wizardControl.EnableButton in OnShow.
        /// </summary>
        string sn = "Requirements (Hyper-V)";
        bool warningAck = false;
        /// <summary>
        /// Set only by diskLinkLabel_LinkClicked and never cleared in this class, so once set, the
        /// disk check stops blocking the screen for the life of this control.
        /// </summary>
        bool skipDisk = false;
        string memErrMsg = "";
        string internetErrMsg = "";
        string epErrMsg = "";

        /// <summary>
        /// Copied from SharedData on every OnShow, so the thresholds the worker compares against
        /// are the ones current when the screen was last shown.
        /// </summary>
        int minDisk = 0;
        int minMem = 0;

        /// <summary>
        /// ranChecks and prevTarget let OnShow rerun the checks only on first show or after
        /// SharedData.virtualizationTarget changes.
        /// </summary>
        bool ranChecks = false;
        string prevTarget = "";

        public RequirementsHypervControl()
        {
            InitializeComponent();

            ic = new InitializingControl();
            ic.Dock = DockStyle.Fill;
            this.Controls.Add(ic);

            this.InitWizardScreen(sn, "Checking Minimum Installation Requirements for Hyper-V", sn);

            // Runs before OnShow copies SharedData.minMem into minMem, so in debug mode the memory
            // threshold shown and tested is 2.
            if (SharedData.debugMode)
            {
                SharedData.minMem = 2;
            }
        }

        /// <summary>
        /// Starts by assuming the screen passes; each failed check then clears screenCompleted and
        /// sets its picture to deletex. Only the execution-policy, memory, internet and hardware
        /// checks add a line to the error box.
        /// </summary>
        public void SetControls()
        {
            screenCompleted = true;

            List<string> m = new List<string>();

            if (SharedData.hypervEnabled)
            {
                hvPictureBox.Image = Properties.Resources.cw_ca_y1;
            }
            else
            {
                screenCompleted = false;
                hvPictureBox.Image = Properties.Resources.deletex;
            }

            if (SharedData.hypervPsTools)
            {
                hvPsPictureBox.Image = Properties.Resources.cw_ca_y1;
            }
            else
            {
                screenCompleted = false;
                hvPsPictureBox.Image = Properties.Resources.deletex;
            }

            if (SharedData.psExecutionPolicyPassed)
            {
                epPictureBox.Image = Properties.Resources.cw_ca_y1;
            }
            else
            {
                screenCompleted = false;
                epPictureBox.Image = Properties.Resources.deletex;
                m.Add("EXECUTION POLICY: " + epErrMsg);
            }

            if (SharedData.cpuPassed)
            {
                cpuPictureBox.Image = Properties.Resources.cw_ca_y1;
            }
            else
            {
                screenCompleted = false;
                cpuPictureBox.Image = Properties.Resources.deletex;
            }

            if (SharedData.memPassed)
            {
                memPictureBox.Image = Properties.Resources.cw_ca_y1;
            }
            else
            {
                screenCompleted = false;
                memPictureBox.Image = Properties.Resources.deletex;
                m.Add("MEMORY: " + memErrMsg);
            }

            if (SharedData.internetPassed)
            {
                internetPictureBox.Image = Properties.Resources.cw_ca_y1;
            }
            else
            {
                screenCompleted = false;
                internetPictureBox.Image = Properties.Resources.deletex;
                m.Add("INTERNET: " + internetErrMsg);
            }

            // The BIOS serial gathered by the worker is compared case-insensitively, so a serial
            // such as "VMware-56 4d..." fails the hardware check.
            if (!SharedData.biosSerialNumber.ToLower().StartsWith("vmware"))
            {
                vmPictureBox.Image = Properties.Resources.cw_ca_y1;
            }
            else
            {
                screenCompleted = false;
                vmPictureBox.Image = Properties.Resources.deletex;
                m.Add("HYPER-V: Does not appear to be physical hardware.");
            }

            // With the override active, the disk result is ignored and screenCompleted is left
            // untouched, so a failed disk check no longer blocks Next.
            if (skipDisk)
            {
                diskLabel.Text = "Override";
                diskLabel.ForeColor = Color.Green;
                diskLabel.Visible = true;
            }
            else if (SharedData.diskPassed)
            {
                diskLabel.Visible = false;
                diskPictureBox.Image = Properties.Resources.cw_ca_y1;
                diskLinkLabel.Visible = false;
            }
            else
            {
                diskLabel.Visible = false;
                screenCompleted = false;
                diskPictureBox.Image = Properties.Resources.deletex;
                diskLinkLabel.Visible = true;
            }

            errorsGroupBox.Visible = m.Count > 0;
            // Each message is separated by a blank line, e.g. two failures give "MEMORY: ...", an
            // empty line, then "INTERNET: ...".
            errorTextBox.Text = string.Join(System.Environment.NewLine + System.Environment.NewLine, m.ToArray());

            SharedData.wc.SetBackButtonAppearance(true, true);

            // Debug mode enables the buttons and hides the recheck link even when checks failed.
            if (screenCompleted||SharedData.debugMode)
            {
                recheckLinkLabel.Visible = false;
                wizardControl.SetWizardButtons(true, true, true);
                SetImageIndex(0);
            }
            else
            {
                // The second argument is false only on this branch, when at least one check has
                // failed outside debug mode.
                wizardControl.SetWizardButtons(true, false, true);

                SetImageIndex(-1);
            }
        }

        /// <summary>
        /// Also called by RunRequirementChecks with null arguments. The back and next buttons are
        /// disabled and the overlay is shown until bgw_RunWorkerCompleted restores them.
        /// </summary>
        private void recheckLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only the internet message is cleared here; the worker resets or overwrites the other
            // messages as it runs.
            internetErrMsg = "";

            SharedData.wc.SetNextButtonAppearance(true, false);
            SharedData.wc.SetBackButtonAppearance(true, false);

            screenCompleted = false;
            ic.Visible = true;
            workPanel.Visible = false;

            // BackgroundWorker throws if it is already running, so this must not be reached again
            // before bgw_RunWorkerCompleted has fired.
            bgw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread, and each region has its own try so that one failing probe
        /// does not stop the later ones. A result flag is cleared at the start of its region and
        /// set only on success, so an exception leaves it false. Apart from ReportProgress, no
        /// controls are touched here.
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            #region Hyper-V
            try
            {
                bgw.ReportProgress(0, "Checking Hyper-V Status...");

                // Both flags are reset first, so any failure in the WMI query leaves both features
                // reported as not installed.
                SharedData.hypervEnabled = false;
                SharedData.hypervPsTools = false;

                ManagementClass mc = new ManagementClass("Win32_OptionalFeature");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    try
                    {
                        //1 = Enabled
                        //2 = Disabled
                        //3 = Absent
                        //4 = Unknown

                        uint iState = ((uint)mo.Properties["InstallState"].Value);
                        // Only features with InstallState 1 count, and names are compared
                        // case-insensitively.
                        if (iState != 1)
                            continue;

                        string s = ((string)mo.Properties["Name"].Value);
                        if (String.Compare(s, "Microsoft-Hyper-V", true) == 0)
                        {
                            SharedData.hypervEnabled = true;
                        }
                        if (String.Compare(s, "Microsoft-Hyper-V-Management-PowerShell", true) == 0)
                        {
                            SharedData.hypervPsTools = true;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            #endregion

            #region VM file copy
            SharedData.copyVmFilePassed = true;
            #endregion

            #region CPU Count
            // Always passes; this region only sums logical processors to size the guest.
            SharedData.cpuPassed = true;
            try
            {
                bgw.ReportProgress(0, "Getting CPU Information...");

                // If every per-processor read fails, the total stays 0.
                SharedData.totalLogicalProcessors = 0;
                ManagementClass mc = new ManagementClass("Win32_Processor");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    try
                    {
                        uint numLp = (uint)mo.Properties["numberoflogicalprocessors"].Value;
                        Int16 act = Convert.ToInt16(numLp);
                        SharedData.totalLogicalProcessors += act;
                    }
                    catch
                    {
                    }
                } // foreach
            }
            catch
            {
            }
            // Clamps to the range 1 to cpuLimit. For example, a cpuLimit of 4 with 8 logical
            // processors gives 4, and a total of 0 gives 1.
            SharedData.cpusToUse = Math.Min(SharedData.cpuLimit, SharedData.totalLogicalProcessors);
            SharedData.cpusToUse = Math.Max(SharedData.cpusToUse, 1);
            #endregion

            #region Execution policy and memory
            try
            {
                try
                {
                    bgw.ReportProgress(0, "Checking Powershell Execution Policy...");

                    SharedData.psExecutionPolicyPassed = false;
                    // Success means Get-VM ran through PowerShellUtil; any exception marks the
                    // policy check failed and keeps its message. The inner try lets the memory
                    // check run either way.
                    PowerShellUtil.RunScript("Get-VM");
                    SharedData.psExecutionPolicyPassed = true;
                    epErrMsg = "";
                }
                catch(Exception ex)
                {
                    epErrMsg = ex.Message;
                }

                bgw.ReportProgress(0, "Checking VM Memory Requirement...");

                SharedData.memPassed = false;
                Microsoft.VisualBasic.Devices.ComputerInfo ci = new Microsoft.VisualBasic.Devices.ComputerInfo();
                // The division by 1073741824 is on ulongs, so whole GiB are kept, rounded down.
                // With minMem 2, 3.7 GiB free gives 3 and passes, while 2.9 GiB gives 2 and fails
                // because the test is strictly greater.
                ulong avm = ci.AvailablePhysicalMemory;
                double gb = avm / 1073741824;
                if (gb >minMem)
                {
                    SharedData.memPassed = true;
                    memErrMsg = "";
                }
                else
                {
                    memErrMsg = "Maximum available memory is " + gb + " GB. If this number meets the minimum exactly, Hyper-V still will not be able to start the required guest.";
                }
            }
            catch (Exception ex)
            {
                memErrMsg = ex.Message;
            }
            #endregion

            #region Disk
            try
            {
                bgw.ReportProgress(0, "Checking Disk Requirement...");

                SharedData.diskPassed = false;
                // Fixed drives are tried in order, and the first one with at least minDisk GB free
                // passes. diskAvailGb keeps the value of the passing drive, or of the last fixed
                // drive seen if none passes.
                System.IO.DriveInfo[] s = System.IO.DriveInfo.GetDrives();
                foreach (System.IO.DriveInfo d in s)
                {
                    if (d.DriveType != System.IO.DriveType.Fixed)
                        continue;

                    // Floating-point division followed by rounding to two places: 53687091200
                    // bytes gives 50.0.
                    SharedData.diskAvailGb = d.AvailableFreeSpace / 1073741824.0;
                    SharedData.diskAvailGb = Math.Round(SharedData.diskAvailGb, 2);
                    if (SharedData.diskAvailGb >= minDisk)
                    {
                        SharedData.diskPassed = true;
                        break;
                    }
                }
            }
            catch
            {
            }
            #endregion

            #region Virt Switches
            try
            {
                bgw.ReportProgress(0, "Gathering External Virtual Switches...");

                // The output arrives as a flat list: name, MAC, name, MAC, and so on. It is read
                // in pairs, and a trailing unpaired item is ignored. On a duplicate name, Add
                // throws and the exception is swallowed, so the first entry is kept.
                SharedData.externalVirtualSwitches.Clear();
                SharedData.physicalNicAvailable.Clear();
                List<string> ret = PowerShellUtil.RunScript("Get-VMNetworkAdapter -ManagementOS | % {$_.Name.ToString(), $_.MacAddress.ToString()}");
                Dictionary<string, string> vNicMac = new Dictionary<string, string>();
                for (int i=0; i<ret.Count-1;)
                {
                    try
                    {
                        vNicMac.Add(ret[i], ret[i + 1]);
                    }
                    catch
                    {
                    }

                    i = i + 2;
                }

                // Each physical adapter yields three strings: name, MAC and interface index.
                // Dashes are stripped from the MAC so the key can be matched against the MAC
                // values held in vNicMac.
                ret = PowerShellUtil.RunScript("Get-NetAdapter -Physical | % {$_.Name.ToString(), $_.MacAddress.ToString(), $_.InterfaceIndex.ToString()}");
                Dictionary<string, string> nicMacName = new Dictionary<string, string>();
                Dictionary<string, string> nicMacIndex = new Dictionary<string, string>();
                for (int i = 0; i < ret.Count-1;)
                {
                    try
                    {
                        // If the name Add throws on a duplicate MAC, the index Add is skipped, so
                        // the two dictionaries stay aligned for the first adapter with that MAC.
                        nicMacName.Add(ret[i + 1].Replace("-", ""), ret[i]);
                        nicMacIndex.Add(ret[i + 1].Replace("-", ""), ret[i + 2]);
                    }
                    catch
                    {
                    }

                    i = i + 3;
                }

                // An external switch is labelled with the physical adapter behind it. The switch
                // name finds the management-OS vNIC of the same name, and that vNIC's MAC finds
                // the physical adapter, e.g. "Ext [Ethernet 2]". If either lookup is missing, only
                // the plain name is added.
                ret = PowerShellUtil.RunScript("Get-VMSwitch –SwitchType External | % {$_.Name.ToString()}");
                for (int i = 0; i < ret.Count; i++)
                {
                    try
                    {
                        string s = ret[i];
                        try
                        {
                            string mac = vNicMac[s];
                            s = s + " [" + nicMacName[mac] + "]";
                        }
                        catch
                        {
                        }
                        SharedData.externalVirtualSwitches.Add(s);
                    }
                    catch
                    {
                    }
                }

                // The list is read as index, address pairs. Addresses containing ':' are skipped,
                // so only IPv4 addresses are kept, and the first IPv4 address per interface index
                // wins.
                ret = PowerShellUtil.RunScript("Get-NetIPAddress| % {$_.InterfaceIndex.ToString(), $_.IPAddress.ToString()}");
                Dictionary<string, string> indexIp = new Dictionary<string, string>();
                for (int i = 0; i < ret.Count-1;)
                {
                    try
                    {
                        if (ret[i + 1].Contains(":"))
                        {
                            i = i + 2;
                            continue;
                        }
                        indexIp.Add(ret[i], ret[i + 1]);
                    }
                    catch
                    {
                    }

                    i = i + 2;
                }
               
                // A physical adapter counts as available only when no management-OS vNIC holds its
                // MAC. Its ip is set only if both the index lookup and the address lookup succeed.
                foreach (var nic in nicMacName)
                {
                    try
                    {
                        if (!vNicMac.ContainsValue(nic.Key))
                        {
                            Nic n = new Nic();

                            n.id = nic.Value;

                            try
                            {
                                string index = nicMacIndex[nic.Key];
                                n.ip = indexIp[index];
                            }
                            catch
                            {                               
                            }

                            SharedData.physicalNicAvailable.Add(n);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            // Runs independently of the external-switch block, so a failure there still leaves the
            // internal list gathered.
            try
            {
                bgw.ReportProgress(0, "Gathering Internal Virtual Switches...");

                SharedData.internalVirtualSwitches.Clear();
                List<string> ret = PowerShellUtil.RunScript("Get-VMSwitch –SwitchType Internal | % {$_.Name.ToString()}");
                for (int i = 0; i < ret.Count; i++)
                {
                    string s = ret[i];
                    SharedData.internalVirtualSwitches.Add(s);
                }
            }
            catch
            {
            }
            #endregion

            #region Get VMs
            try
            {
                bgw.ReportProgress(0, "Gathering Virtual Machines...");
                // The list is replaced wholesale; if the script throws, the previous
                // SharedData.vms value is kept.
                SharedData.vms = PowerShellUtil.RunScript("Get-VM | % {$_.Name.ToString()}");
            }
            catch
            {
            }
            #endregion

            #region Azure?
            try
            {
                bgw.ReportProgress(0, "Checking if on Azure...");
                string error = "";
                // The script is run from MainForm.cwd, and onAzure is true only when the returned
                // text, lowercased, equals "true". On an exception onAzure is left as it was.
                string s = Util.RunCommand("powershell.exe", "\"" + MainForm.cwd + "Confirm-AzureVM.ps1\"", ref error).ToLower();
                SharedData.onAzure = (s == "true");
            }
            catch
            {
            }
            #endregion

            #region Platform
            try
            {
                bgw.ReportProgress(0, "Getting underlying platform...");
                ManagementClass mc = new ManagementClass("Win32_Bios");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    try
                    {
                        // The serial is cleared before each instance is read, so the value kept
                        // comes from the last BIOS instance, or is empty if that read failed.
                        SharedData.biosSerialNumber = "";

                        try
                        {
                            SharedData.biosSerialNumber = ((string)mo.Properties["serialnumber"].Value) ?? "";
                        }
                        catch
                        {
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            #endregion

            #region Internet
            try
            {
                SharedData.internetPassed = false;
                //downloadBaseUrl ends with a trailing slash...

                bgw.ReportProgress(0, "Downloading chksum file...");

                WebClient wc = new WebClient();
                string url = SharedData.downloadBaseUrl + "Inspector2-HyperV.chksum";
                byte[] buf = wc.DownloadData(url);

                // Any non-empty body after trimming counts as internet access, and the trimmed
                // text is kept as the HyperV bundle checksum. A download exception puts its
                // message into internetErrMsg.
                SharedData.bundleChksumHyperV = Encoding.UTF8.GetString(buf).Trim();

                if (SharedData.bundleChksumHyperV != "")
                {
                    //download successful
                    SharedData.internetPassed = true;
                }
                else
                {
                    internetErrMsg = "Failed to download bundle chksum.";
                }
            }
            catch(Exception ex)
            {
                internetErrMsg = ex.Message;
            }
            #endregion
        }
        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, so the overlay text can be
        /// set directly from the status string passed to ReportProgress.
        /// </summary>
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ic.SetMsg(e.UserState as string);
        }
        /// <summary>
        /// Swaps the overlay back for workPanel and applies the results. Exceptions from
        /// SetControls are swallowed so that ShowInitializingControl(false) always runs.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                ic.Visible = false;
                workPanel.Visible = true;

                SetControls();
            }
            catch
            {
            }

            SharedData.wc.ShowInitializingControl(false);
        }

        private void RequirementsControl_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Starts the same asynchronous run as the recheck link; results appear only after bgw
        /// completes.
        /// </summary>
        public void RunRequirementChecks()
        {
            recheckLinkLabel_LinkClicked(null, null);
        }

        /// <summary>
        /// Refreshes the threshold labels from SharedData, then either starts the checks or redraws
        /// from cached results. When checks start, SetControls runs later from
        /// bgw_RunWorkerCompleted rather than here.
        /// </summary>
        public override bool OnShow()
        {
            wizardControl.EnableButton(sn);
            sectionLabel.Font = boldFont;

            wizardControl.SetNextButtonText("Next >");

            minDisk = SharedData.minDisk;
            minMem = SharedData.minMem;

            memMsgLabel.Text = "Requires a minimum of " + minMem + " GB of allocable RAM for Virtual Machines.";
            diskMsgLabel.Text = "Requires a minimum of " + minDisk + " GB disk space.";

            // Changing the virtualization target on another screen forces a full rerun the next
            // time this screen is shown.
            if (prevTarget != SharedData.virtualizationTarget)
            {
                prevTarget = SharedData.virtualizationTarget;
                ranChecks = false;
            }

            // ranChecks is set as soon as the run starts, not when it finishes, so showing the
            // screen again during a run only calls SetControls.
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
        /// Accepts the disk override: the disk row is disabled and its picture hidden, then
        /// SetControls redraws so the override can enable Next.
        /// </summary>
        private void diskLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            skipDisk = true;
            diskLinkLabel.Enabled = false;
            diskMsgLabel.Enabled = false;
            diskLabel.Enabled = false;
            diskPictureBox.Visible = false;
            SetControls();
        }

        /// <summary>
        /// Jumps straight to the wizard screen named "Install"; any exception from the lookup is
        /// ignored.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                SharedData.wc.ShowScreenByName("Install");
            }
            catch (Exception)
            {
            }
        }
    }
}
