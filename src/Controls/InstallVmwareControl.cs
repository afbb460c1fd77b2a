/*
 * Drives the VMware install step: a BackgroundWorker runs the install tasks in order, and a
 * DataGridView shows each task's status and notes. Each task is a Task object that lives in both
 * the shared tasks list and its grid row's Tag. The worker changes that object and calls
 * ReportProgress, and the UI thread then repaints the row from it. VM creation runs as PowerCLI
 * scripts. Guest commands go through Invoke-VMScript and then SSH. A task already marked "yes" is
 * skipped when the install is resumed, and linuxVmCounter does the same for the creation
 * sub-steps.
 */
using Inspector2Installer.GenericWizard;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Management.Automation;
using System.Threading;
using System.Windows.Forms;

namespace Inspector2Installer.Controls
{
    public partial class InstallVmwareControl : WizardScreen
    {
        /// <summary>
        /// Built anew in every OnShow. It holds the same tasks list and worker as this control, so
        /// both sides see the same task state and currentTaskIndex.
        /// </summary>
        private InstallHelper ih;
        /// <summary>
        /// Task order here matches grid row order, because AddTask appends to both. ReportProgress
        /// uses currentTaskIndex as a row index for that reason.
        /// </summary>
        private List<Task> tasks = new List<Task>();
        private string sn = "Install (VMware)";
        /// <summary>
        /// Created only once the IP task succeeds. A resumed run that skips that task reuses the
        /// connection made in the earlier run.
        /// </summary>
        private SshConnection ssh = null;
        private DataGridViewCellStyle greenStyle = new DataGridViewCellStyle();
        private DataGridViewCellStyle redStyle = new DataGridViewCellStyle();
        private DataGridViewCellStyle blueStyle = new DataGridViewCellStyle();
        private DataGridViewCellStyle greenStyle2 = new DataGridViewCellStyle();
        private int dgvHeight = -1;
        /// <summary>
        /// Counts how far InstallVirtualMachine got: 0 means import, 2 means memory, 3 means cores,
        /// 4 means NIC. It lives for the life of the control, so after a failure and resume the
        /// finished sub-steps are skipped.
        /// </summary>
        private int linuxVmCounter = 0;
        /// <summary>
        /// Set to the host the import succeeded on and read later by the NIC step. After a resume
        /// it still holds the host from the earlier run.
        /// </summary>
        private string vmHostId = "";
        /// <summary>
        /// Last line written by LogTask, kept so that repeated identical task/notes pairs are
        /// logged only once.
        /// </summary>
        private string prevLogMsg = "";
        /// <summary>
        /// Set true only as the very last statement of bgw_DoWork. Every early return therefore
        /// leaves it false, and completion shows the resume button.
        /// </summary>
        private bool installSuccess = false;

        public InstallVmwareControl()
        {
            InitializeComponent();

            InitWizardScreen(sn, "Install");

            greenStyle.ForeColor = Color.DarkGreen;
            greenStyle.Font = new Font("Wingdings", 20);
            greenStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            greenStyle2.ForeColor = Color.DarkGreen;
            greenStyle2.Font = new Font("Arial", 20);
            greenStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;

            redStyle.ForeColor = Color.DarkRed;
            redStyle.Font = new Font("Wingdings", 20);
            redStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            blueStyle.ForeColor = Color.DarkBlue;
            blueStyle.Font = new Font("Microsoft Sans Serif", 11);
            blueStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            resumeButton.Visible = false;
        }

        /// <summary>
        /// Escapes a value for a PowerShell single-quoted string by doubling each quote, so O'Brien
        /// becomes O''Brien. Null becomes an empty string.
        /// </summary>
        private static string PsSingle(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Escapes a value for a PowerShell double-quoted string with backticks. Backticks are
        /// escaped first so the ones added later are not doubled: a"$b becomes a`"`$b, which keeps
        /// $b from expanding.
        /// </summary>
        private static string PsDouble(string value)
        {
            return value == null ? "" : value.Replace("`", "``").Replace("\"", "`\"").Replace("$", "`$");
        }

        /// <summary>
        /// screenCompleted is set false right before the test, so the else branch is the one that
        /// runs.
        /// </summary>
        public void SetControls()
        {
            screenCompleted = false;

            if (screenCompleted)
            {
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
        /// Runs the whole screen in order: make the helper, log the environment and settings, add
        /// the seven grid tasks, set the wizard buttons, then start the worker through DoInstall.
        /// </summary>
        public override bool OnShow()
        {
            ih = new InstallHelper(SharedData.appliance.Id, tasks, bgw, SharedData.downloadDir + "\\installlog.txt");

            appIdLlabel.Text = "Appliance ID: " + ApplianceIdControl.GetApplianceDisplayName(SharedData.appliance);

            ih.WriteToLog("Start of install.", false);
            ih.WriteToLog("Installer Version: " + Version.version, true);
            ih.WriteToLog("Culture: " + System.Globalization.CultureInfo.CurrentCulture, true);
            ih.LogSystemInfo();

            // Shrinks panel2 by 88 pixels on every call.
            panel2.Size = new Size(panel2.Size.Width, panel2.Size.Height - 88);

            ih.WriteToLog("VMware Host: ", true);
            ih.WriteToLog("  Server: " + SharedData.vmwareServer, true);
            
            ih.WriteToLog("  Version: " + SharedData.vmwareVersion, true);
            ih.WriteToLog("  Processor Sockets: " + SharedData.vmwareCpuProcessorSockets, true);
            ih.WriteToLog("  Cores per Socket: " + SharedData.vmwareCpuCoresPerSocket, true);
            ih.WriteToLog("  Logical Processors: " + SharedData.vmwareCpuLogicalProcessors, true);

            // The order of these calls sets the task indexes that bgw_DoWork walks through, from 0
            // to 6. The first four are run inline there, and the last three run inside the ih
            // helper methods.
            AddTask("NDA-VM", "Create Virtual Machine", "Creating Virtual Machine...");
            AddTask("NET-SETUP", "Configure Network Settings", "Waiting for Virtual Machines to start up...");
            AddTask("NDA-IP", "Obtain IP Address", "Waiting for IP Address assignment...");
            AddTask("NDA-STATUS", "Check VM Configuration Status", "Checking VM configuration status...");
            AddTask("NDA-CFG", "Configure Virtual Appliance Settings", "Waiting for Virtual Appliance Settings to be applied (will reboot after)...");
            AddTask("NDA-SRV", "Appliance Services Running", "Waiting on Appliance Services to start (can take up to 5 minutes)...");
            AddTask("NDA-UPD", "Update Virtual Appliance to Latest Version (via Internet)", "Waiting on Virtual Appliance to update itself (can take up to 5 minutes)...");

            // Clearing success to "" makes every task look not done, so the worker's first run
            // does all of them.
            foreach (Task t in tasks)
            {
                t.notes = "";
                t.success = "";
            }

            ih.WriteToLog("Settings:", true);
            ih.WriteToLog("  Configuration:", true);
            ih.WriteToLog("    Install Target: " + SharedData.virtualizationTarget, true);
            ih.WriteToLog("    Appliance ID: " + SharedData.appliance.Id, true);

            ih.WriteToLog("  VMware Settings:", true);
            ih.WriteToLog("    Server: " + SharedData.vmwareServer, true);
            ih.WriteToLog("    Data Store: " + SharedData.vmwareSelectedDatastore, true);
            ih.WriteToLog("    Resource: " + SharedData.vmwareSelectedResourceNode, true);

            ih.WriteToLog("    Network: " + SharedData.vmwareSelectedPortGroupExternal, true);

            ih.WriteToLog("  Network Settings:", true);
            if (SharedData.networkSettings.useDHCP)
            {
                ih.WriteToLog("    IP Address: (use DHCP)", true);
            }
            else
            {
                ih.WriteToLog("    IP Address: " + SharedData.networkSettings.ip, true);
                ih.WriteToLog("    Netmask: " + SharedData.networkSettings.netmask, true);
                ih.WriteToLog("    Gateway: " + SharedData.networkSettings.gateway, true);

                string dns = SharedData.networkSettings.dns1;
                if (SharedData.networkSettings.dns2 != "")
                {
                    dns += ", " + SharedData.networkSettings.dns2;
                }
                ih.WriteToLog("    DNS: " + dns, true);
            }

            wizardControl.EnableButton(sn);
            sectionLabel.Font = boldFont;
            wizardControl.SetNextButtonText("Finish");
            wizardControl.SetBackButtonAppearance(true, false);
            SetControls();

            // Starts the worker before returning, so the install begins as soon as the screen is
            // shown.
            DoInstall();

            return base.OnShow();
        }

        /// <summary>
        /// Creates and powers on the VM in numbered sub-steps guarded by vmCounter, which is passed
        /// by ref so the caller's field records progress. A sub-step that throws leaves the counter
        /// at its own number, so the next call starts from that step. Returns false only when the
        /// import fails on every host. Other errors reach the caller as exceptions.
        /// </summary>
        private bool InstallVirtualMachine(string vmname, string vhd, string memGb, ref int vmCounter)
        {
            // In internal mode the memory is always 2GB, whatever the caller passed.
            if (SharedData.internalMode)
            {
                memGb = "2GB";
            }

            tasks[ih.currentTaskIndex].notes = "Creating virtual machine...";
            LogTask();
            bgw.ReportProgress(0, tasks[ih.currentTaskIndex]);

            List<PsCmd> commands;

            // Import step. It tries each ESXi host under the selected resource node in turn and
            // stops at the first host that imports the OVA.
            if (vmCounter < 1) //***** create VM from OVA...
            {
                //***** connect to VMware server and create VM from OVA using powercli...
                string lastError = "";
                List<Inspector2Installer.Data.ResourceNode> vmhostnodeList = new List<Inspector2Installer.Data.ResourceNode>();
                // Fills the list with the host nodes found under the chosen node. If there are
                // none, the loop body never runs, lastError stays empty, and the import counts as
                // done.
                SharedData.vmwareSelectedResourceNode.GetVMHostNodes(vmhostnodeList);
                foreach(Inspector2Installer.Data.ResourceNode n in vmhostnodeList)
                {
                    try
                    {
                        // Reset on each try, so a later host that succeeds clears the error left
                        // by an earlier one.
                        lastError = "";
                        vmHostId = n.id;

                        commands = new List<PsCmd>();

                        Util.AddPowershellConnectCommands(commands);

                        ih.WriteToLog("Using VMHost: " + n.name + " (" + n.id + ")", true);
                        // Thin provisioning saves datastore space. Location and VMHost options are
                        // added below, depending on whether a cluster, a resource pool or a bare
                        // host was chosen.
                        string cmd = "Import-VApp -DiskStorageFormat Thin -Source '" + PsSingle(vhd) + "' -Name '" + PsSingle(vmname) + "' -Datastore $(Get-Datastore -Name '" + PsSingle(SharedData.vmwareSelectedDatastore.name) + "') -Confirm:$false";

                        // Both a cluster and a resource pool are looked up by id and passed as
                        // -Location, with the host being tried passed as -VMHost.
                        if (SharedData.vmwareSelectedResourceNode.resourceType == Inspector2Installer.Data.RESOURCE_TYPE.Cluster)
                        {
                            commands.Add(new PsCmd("$loc = Get-Cluster | where {$_.id -eq '" + PsSingle(SharedData.vmwareSelectedResourceNode.id) + "'}"));
                            commands.Add(new PsCmd("$vmh = Get-VMHost| where {$_.id -eq '" + PsSingle(n.id) + "'}"));
                            cmd += " -Location $loc -VMHost $vmh";
                        }
                        else if (SharedData.vmwareSelectedResourceNode.resourceType == Inspector2Installer.Data.RESOURCE_TYPE.ResourcePool)
                        {
                            commands.Add(new PsCmd("$loc = Get-ResourcePool | where {$_.id -eq '" + PsSingle(SharedData.vmwareSelectedResourceNode.id) + "'}"));
                            commands.Add(new PsCmd("$vmh = Get-VMHost| where {$_.id -eq '" + PsSingle(n.id) + "'}"));
                            cmd += " -Location $loc -VMHost $vmh";
                        }
                        else
                        {
                            commands.Add(new PsCmd("$vmh = Get-VMHost| where {$_.id -eq '" + PsSingle(n.id) + "'}"));
                            cmd += " -VMHost $vmh";
                        }

                        commands.Add(new PsCmd(cmd));

                        // If this throws, the catch below logs the error and the next host is
                        // tried.
                        PowerShellUtil.RunCommands(commands, null);

                        //----- remove all network adapters due to import of templates
                        try
                        {
                            // Errors here are ignored, so the import is not redone just because
                            // removing the adapters failed. The one external adapter is added
                            // later, at counter step 4.
                            commands.Clear();
                            Util.AddPowershellConnectCommands(commands);
                            commands.Add(new PsCmd("Get-NetworkAdapter -VM '" + PsSingle(vmname) + "' | Remove-NetworkAdapter -Confirm:$false"));
                            PowerShellUtil.RunCommands(commands, null);
                        }
                        catch
                        {
                        }

                        break;
                    }
                    catch(Exception vme)
                    {
                        ih.WriteToLog(vme.Message, true);
                        lastError = vme.Message;
                    }
                }

                // A non-empty value means the last host tried failed and no later host succeeded.
                if (lastError != "")
                {
                    tasks[ih.currentTaskIndex].notes = lastError;
                    tasks[ih.currentTaskIndex].success = "no";
                    LogTask();

                    return false;
                }

                // Counter goes from 0 to 1. The empty step at 1 below then moves it straight on to
                // 2.
                vmCounter++;
            }

            if (vmCounter < 2)
            {
                vmCounter++;
            }

            // Example: memGb "4GB" with cpusToUse 4 gives "-MemoryGB 4 -NumCpu 4". -Notes ""
            // clears the VM notes.
            if (vmCounter < 3) //***** VM memory..
            {
                tasks[ih.currentTaskIndex].notes = "Setting memory parameters...";
                LogTask();
                bgw.ReportProgress(0, tasks[ih.currentTaskIndex]);

                commands = new List<PsCmd>();

                Util.AddPowershellConnectCommands(commands);
                commands.Add(new PsCmd("$vm = Get-VM -Name \"" + PsDouble(vmname) + "\" -Server '" + PsSingle(SharedData.vmwareServer) + "'"));
                commands.Add(new PsCmd("Set-VM -VM $vm -MemoryGB " + memGb.Replace("GB", "") + " -NumCpu " + SharedData.cpusToUse + " -Notes \"\" -Confirm:$false"));
                PowerShellUtil.RunCommands(commands, null);

                vmCounter++;
            }

            if(vmCounter < 4)
            {
                tasks[ih.currentTaskIndex].notes = "Setting cpu parameters...";
                LogTask();
                bgw.ReportProgress(0, tasks[ih.currentTaskIndex]);

                commands = new List<PsCmd>();
                
                Util.AddPowershellConnectCommands(commands);
                commands.Add(new PsCmd("$vm = Get-VM -Name \"" + PsDouble(vmname) + "\" -Server '" + PsSingle(SharedData.vmwareServer) + "'"));
                // NumCoresPerSocket is set equal to NumCpu, so 4 CPUs become one socket with 4
                // cores.
                commands.Add(new PsCmd("$spec=New-Object -Type VMware.Vim.VirtualMachineConfigSpec -Property @{\"NumCoresPerSocket\" = " + SharedData.cpusToUse + "}"));
                commands.Add(new PsCmd("($vm).ExtensionData.ReconfigVM_Task($spec)"));
                PowerShellUtil.RunCommands(commands, null);

                vmCounter++;

                // ReconfigVM_Task returns once the vSphere task is queued. The code waits 10
                // seconds before changing the network adapter.
                System.Threading.Thread.Sleep(10000);
            }

            if (vmCounter < 5) //***** ext nic..
            {
                tasks[ih.currentTaskIndex].notes = "Adding external port group...";
                LogTask();

                commands = new List<PsCmd>();

                Util.AddPowershellConnectCommands(commands);
                // Uses vmHostId so the port group is looked up on the host that the VM was
                // imported on.
                commands.Add(new PsCmd("$vmh = Get-VMHost| where {$_.id -eq '" + PsSingle(vmHostId) + "'}"));

                commands.Add(new PsCmd("New-NetworkAdapter -Type Vmxnet3 -VM \"" + PsDouble(vmname) + "\" -StartConnected:$true -Portgroup $(Get-VirtualPortgroup -VMHost $vmh -Name \"" + PsDouble(SharedData.vmwareSelectedPortGroupExternal) + "\") -Confirm:$false"));
                PowerShellUtil.RunCommands(commands, null);

                vmCounter++;
            }
            
            tasks[ih.currentTaskIndex].notes = "Starting VM...";
            LogTask();
            bgw.ReportProgress(0, tasks[ih.currentTaskIndex]);

            commands = new List<PsCmd>();
            Util.AddPowershellConnectCommands(commands);
            // The PowerState filter makes this a no-op when the VM is already running, which is
            // the case when a resumed run gets here again.
            commands.Add(new PsCmd("Get-VM -Name \"" + PsDouble(vmname) + "\" -Server '" + PsSingle(SharedData.vmwareServer) + "' | where {$_.PowerState -ne \"PoweredOn\"} | Start-VM"));
            PowerShellUtil.RunCommands(commands, null);

            // Goes up every time this point is reached. Every check above tests a value below 5,
            // so later calls skip straight to starting the VM.
            vmCounter++;

            tasks[ih.currentTaskIndex].notes = "Waiting for power on state...";
            LogTask();
            bgw.ReportProgress(0, tasks[ih.currentTaskIndex]);

            // Polls once a second until PowerState reads PoweredOn. Errors are swallowed and
            // there's no limit, so the worker waits here until the VM powers on.
            while (true)
            {
                try
                {
                    commands.Clear();
                    Util.AddPowershellConnectCommands(commands);
                    commands.Add(new PsCmd("Get-VM -Name \"" + PsDouble(vmname) + "\" -Server '" + PsSingle(SharedData.vmwareServer) + "' | select PowerState | out-string"));
                    PowerShellUtil.RunCommands(commands, null);

                    // Reads the third output line of the fourth command as the state value. A
                    // missing line throws, and the catch turns that into another poll.
                    string poweron = commands[3].results[2].Trim();

                    if (poweron == "PoweredOn") break;
                }
                catch { }
                System.Threading.Thread.Sleep(1000);
            }

            return true;
        }

        /// <summary>
        /// Copies src to dst in 20 MB chunks and writes the percentage into the current task's
        /// notes.
        /// </summary>
        private void CopyFileWithProgress(string src, string dst)
        {
            byte[] buffer = new byte[1024 * 1024 * 20]; // 20MB buffer
            // The write stream uses FileMode.CreateNew, which fails if dst exists, so any old copy
            // is deleted first.
            if (File.Exists(dst))
            {
                File.Delete(dst);
            }

            using (FileStream fileStream = new FileStream(src, FileMode.Open, FileAccess.Read))
            {
                long fileLength = fileStream.Length;
                using (FileStream writeStream = new FileStream(dst, FileMode.CreateNew, FileAccess.Write))
                {
                    long totalBytesRead = 0;
                    int bytesRead;
                    long counter = 0;

                    while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        totalBytesRead += bytesRead;
                        writeStream.Write(buffer, 0, bytesRead);

                        // Reports on writes 1, 11, 21 and so on, which is every 200 MB. For a 500
                        // MB file the first report is 20/500, which shows as "4.00% copied...".
                        if ((counter++ % 10) == 0) //***** report progress every 10 writes...
                        {
                            // An empty source makes the first Read return 0, so this line never
                            // runs with fileLength at 0.
                            double value = (totalBytesRead * 100.0 / fileLength);
                            value = Math.Round(value, 2);
                            // The "#.00" format has no leading zero, so 0.5 shows as ".50". The
                            // invariant culture keeps the decimal point a dot.
                            string pct = value.ToString("#.00", System.Globalization.CultureInfo.InvariantCulture);
                            tasks[ih.currentTaskIndex].notes = pct + "% copied...";
                            bgw.ReportProgress(0, tasks[ih.currentTaskIndex]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a row showing the task's initial values and stores the same Task object in the
        /// row's Tag. The grid later reads live values from that object.
        /// </summary>
        public void AddTask(string code, string name, string msg)
        {
            Task t = new Task();
            t.code = code;
            t.name = name;
            t.msg = msg;

            int idx = dgv.Rows.Add(new object[] { t.success, t.name, t.notes });
            dgv.Rows[idx].Tag = t;
            tasks.Add(t);
        }

        /// <summary>
        /// Changes the value to display for a status cell. "yes" and "no" get a glyph in the green
        /// or red Wingdings style, "-" becomes an en dash, and "?" keeps its text in blue. Matching
        /// ignores case. Any other value, including "", is shown as it is in the default style.
        /// </summary>
        private void SetCellSymbol(DataGridViewCell cell, DataGridViewCellFormattingEventArgs e)
        {
            if (!(e.Value is string)) return;
            switch (((string)e.Value).ToLower())
            {
                case "yes":
                    e.Value = "ü";
                    cell.Style = greenStyle;
                    cell.ToolTipText = "Task successful";
                    break;
                case "no":
                    e.Value = "û";
                    cell.Style = redStyle;
                    cell.ToolTipText = "Task failed";
                    break;
                case "-":
                    e.Value = "–";
                    cell.Style = greenStyle2;
                    break;
                case "?":
                    cell.Style = blueStyle;
                    cell.ToolTipText = "Task remaining";
                    break;
            }
        }

        /// <summary>
        /// Every cell's value is read from the Task in its row's Tag, not from the cell. Once the
        /// worker changes a Task, a dgv.Invalidate from ProgressChanged is enough to show the new
        /// state. Any error, such as a row with no Task, is ignored and the cell is left as it was.
        /// </summary>
        private void dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataGridViewCell cell = dgv[e.ColumnIndex, e.RowIndex];
                if (dgv.Columns[e.ColumnIndex].Name.Equals("CheckColumn"))
                {
                    Task row = dgv.Rows[e.RowIndex].Tag as Task;
                    e.Value = row.success;
                    SetCellSymbol(cell, e);
                }
                else if (dgv.Columns[e.ColumnIndex].Name.Equals("NotesColumn"))
                {
                    Task row = dgv.Rows[e.RowIndex].Tag as Task;
                    e.Value = row.notes;
                }
                else
                {
                    Task row = dgv.Rows[e.RowIndex].Tag as Task;
                    e.Value = row.name;
                }
            }
            catch { }
        }

        /// <summary>
        /// Called on first show and by the resume button. It starts bgw_DoWork again from task 0,
        /// and that skips tasks already marked "yes".
        /// </summary>
        private void DoInstall()
        {
            resumeButton.Visible = false;

            installSuccess = false;
            wizardControl.SetWizardButtons(false, false, true);
            currentPictureBox.BringToFront();
            currentPictureBox.Visible = true;

            // bgw_DoWork sets this back to -1 right away and increments it before each task.
            ih.currentTaskIndex = 0;
            bgw.RunWorkerAsync();
        }

        /// <summary>
        /// Logs the current task's notes only when they are non-empty and differ from the last
        /// logged line. It always sends a progress report with no state, which makes
        /// ProgressChanged repaint the grid.
        /// </summary>
        private void LogTask()
        {
            if (tasks[ih.currentTaskIndex].notes != "")
            {
                string logMsg = tasks[ih.currentTaskIndex].name + ": " + tasks[ih.currentTaskIndex].notes;

                if (logMsg != prevLogMsg)
                {
                    prevLogMsg = logMsg;
                    ih.WriteToLog(logMsg, true);
                }
            }

            bgw.ReportProgress(0);
        }

        private void logLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("notepad.exe", ih.logName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The button is hidden again inside DoInstall, so it can't start a second run while the
        /// worker is busy.
        /// </summary>
        private void resumeButton_Click(object sender, EventArgs e)
        {
            ih.WriteToLog("Retrying install.", true);
            DoInstall();
        }

        /// <summary>
        /// Polls once a second until the guest reports a usable IPv4 address. It never gives up and
        /// ignores all errors.
        /// </summary>
        private string GetVmIpAddress(string vmname)
        {
            string ip;
            List<PsCmd> commands = new List<PsCmd>();

            while (true)
            {
                try
                {
                    commands.Clear();
                    Util.AddPowershellConnectCommands(commands);
                    commands.Add(new PsCmd("Get-VM -Name \"" + PsDouble(vmname) + "\" -Server '" + PsSingle(SharedData.vmwareServer) + "' | Select @{N=\"IP Address\";E={@($_.guest.IPAddress[0])}} | out-string"));
                    PowerShellUtil.RunCommands(commands, null);

                    // Checks that there are three output lines before reading results[2], the line
                    // that holds the address.
                    if (commands[3].results.Count == 3)
                    {
                        ip = commands[3].results[2].Trim();
                        // An empty value means the guest tools have not reported yet. 169.254.x.x
                        // is a link-local self-assigned address, which means no real address has
                        // been set yet.
                        if (ip != "" && !ip.StartsWith("169.254.")) return ip;
                    }
                }
                catch { }

                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Runs on the worker thread. Each task block moves the spinner with a "next" report, skips
        /// the task if it is already "yes", and otherwise runs it. A failure marks the task "no"
        /// and returns, which ends the run. installSuccess stays false, so the resume button
        /// appears. The outer catch swallows any other error in the same way.
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                ih.currentTaskIndex = -1;
                dgvHeight = dgv.Height;
                // Going from -1 to 0 and sending "next" moves the spinner to row 0. The same
                // pattern is used before each task below.
                bgw.ReportProgress(++ih.currentTaskIndex, "next");

                if (tasks[ih.currentTaskIndex].success != "yes")
                {
                    try
                    {
                        tasks[ih.currentTaskIndex].success = "";
                        tasks[ih.currentTaskIndex].notes = "Initializing...";
                        LogTask();

                        bgw.ReportProgress(0, tasks[ih.currentTaskIndex]);

                        string vmname = SharedData.appliance.Id;
                        string vhd = Path.Combine(SharedData.downloadDir, SharedData.installPackage); 

                        // On false, the import already wrote its error into the notes and set
                        // "no", so the worker just returns.
                        if (InstallVirtualMachine(vmname, vhd, SharedData.memLinux, ref linuxVmCounter) == false) return;

                        tasks[ih.currentTaskIndex].notes = "Operational";
                        tasks[ih.currentTaskIndex].success = "yes";
                        LogTask();

                    }
                    catch (Exception ex)
                    {
                        tasks[ih.currentTaskIndex].notes = ex.Message;
                        tasks[ih.currentTaskIndex].success = "no";
                        LogTask();

                        return;
                    }
                }

                string cmd = "";

                bgw.ReportProgress(++ih.currentTaskIndex, "next");
                if (tasks[ih.currentTaskIndex].success != "yes")
                {
                    try
                    {
                        tasks[ih.currentTaskIndex].success = "";
                        tasks[ih.currentTaskIndex].notes = "Applying network settings...";
                        LogTask();

                        bgw.ReportProgress(0, tasks[ih.currentTaskIndex]);

                        Thread.Sleep(500);

                        string vmname = SharedData.appliance.Id;

                        // With DHCP no guest command is sent; the task is just marked done.
                        if (SharedData.networkSettings.useDHCP)
                        {
                            //***** DHCP..
                            tasks[ih.currentTaskIndex].notes = "DHCP enabled";
                            tasks[ih.currentTaskIndex].success = "yes";
                            LogTask();
                        }
                        else
                        {
                            //***** static settings..
                            string newNetmask = Util.GetStringBefore(SharedData.networkSettings.netmask, "-").Trim();
                            // Runs the appliance's network script inside the guest through VMware
                            // Tools. The values are escaped with PsDouble because the ScriptText
                            // argument is double-quoted. dns2 is added only when it is set.
                            cmd = string.Format("Invoke-VMScript -VM '{0}' -ScriptText \"/opt/nda/scripts/change-network-settings --ip {1} --netmask {2} --gateway {3} --dns1 {4}",
                                PsSingle(SharedData.appliance.Id), PsDouble(SharedData.networkSettings.ip), PsDouble(newNetmask), PsDouble(SharedData.networkSettings.gateway), PsDouble(SharedData.networkSettings.dns1));
                            if (SharedData.networkSettings.dns2 != "")
                            {
                                cmd += " --dns2 " + PsDouble(SharedData.networkSettings.dns2);
                            }
                            cmd += "\" -GuestUser root -GuestPassword GUEST_ROOT_PASSWORD";

                            tasks[ih.currentTaskIndex].notes = "Applying static network settings...";
                            ih.WriteToLog("NOTE: Applying setting might fail a few times until the vmware tools get initiated on the guest.", true);
                            ih.WriteToLog("      It will try 20 times with a 5 second delay between each.", true);
                            string lastError = "";
                            // Up to 20 tries, 5 seconds apart, which is about 100 seconds in all.
                            // A successful try breaks out before the sleep, and lastError is left
                            // empty.
                            for (int tryApply = 1; tryApply <= 20; tryApply++)
                            {
                                try
                                {
                                    LogTask();
                                    bgw.ReportProgress(0, tasks[ih.currentTaskIndex]);
                                    lastError = "";


                                    List<PsCmd> commands = new List<PsCmd>();
                                    Util.AddPowershellConnectCommands(commands);
                                    commands.Add(new PsCmd(cmd));
                                    PowerShellUtil.RunCommands(commands, null);

                                    // Output starting with "Using" is taken as success. Any other
                                    // output has all its lines joined into lastError, with
                                    // "Unknown error." used when they are all empty.
                                    if (commands[3].results[0].StartsWith("Using"))
                                    {
                                        tasks[ih.currentTaskIndex].notes = "Static networking enabled";
                                        tasks[ih.currentTaskIndex].success = "yes";
                                        LogTask();

                                        break;
                                    }
                                    else
                                    {
                                        lastError = commands[3].results[0];
                                        for(int r = 1; r < commands[3].results.Count; r++)
                                        {
                                            lastError += Environment.NewLine + commands[3].results[r];
                                        }
                                        if (lastError == "") lastError = "Unknown error.";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    lastError = ex.Message;
                                }

                                ih.WriteToLog("Try " + tryApply + " out of 20: Error - " + lastError, true);

                                Thread.Sleep(5000);
                            }

                            // Still set only when all 20 tries failed.
                            if (lastError != "")
                            {
                                tasks[ih.currentTaskIndex].notes = lastError;
                                tasks[ih.currentTaskIndex].success = "no";
                                LogTask();

                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        tasks[ih.currentTaskIndex].notes = ex.Message;
                        tasks[ih.currentTaskIndex].success = "no";
                        LogTask();

                        return;
                    }
                }

                // Runs netplan apply in the guest twice, even when the network task was skipped on
                // resume or used DHCP.
                PerformNetplanApply();

                bgw.ReportProgress(++ih.currentTaskIndex, "next");
                if (tasks[ih.currentTaskIndex].success != "yes")
                {
                    try
                    {
                        tasks[ih.currentTaskIndex].success = "";
                        tasks[ih.currentTaskIndex].notes = "Waiting on IP Address assignment...";
                        LogTask();

                        bgw.ReportProgress(0, tasks[ih.currentTaskIndex]);

                        string vmname = SharedData.appliance.Id;

                        string ip = "";

                        while (true)
                        {
                            ip = GetVmIpAddress(vmname);
                            // With static addressing, only the configured address counts, and any
                            // other reported address means keep polling. With DHCP, whatever
                            // GetVmIpAddress returns is accepted.
                            if (!SharedData.networkSettings.useDHCP)
                            {
                                //***** static..
                                if (ip != SharedData.networkSettings.ip) ip = "";
                            }

                            if (ip != "")
                            {
                                // The first SSH connection is made here. SharedData.vmIp makes the
                                // address available to the rest of the wizard.
                                ssh = new SshConnection(ip, "root", "GUEST_ROOT_PASSWORD");
                                SharedData.vmIp = ip;
                                tasks[ih.currentTaskIndex].notes = ip;
                                tasks[ih.currentTaskIndex].success = "yes";
                                LogTask();

                                break;
                            }

                            Thread.Sleep(1000);
                        }
                    }
                    catch (Exception ex)
                    {
                        tasks[ih.currentTaskIndex].notes = ex.Message;
                        tasks[ih.currentTaskIndex].success = "no";
                        LogTask();

                        return;
                    }
                }
            
                PerformNetplanApply();

                bgw.ReportProgress(++ih.currentTaskIndex, "next");
                if (tasks[ih.currentTaskIndex].success != "yes")
                {
                    try
                    {
                        tasks[ih.currentTaskIndex].success = "";
                        tasks[ih.currentTaskIndex].notes = "Checking VM configuration status...";

                        LogTask();

                        bgw.ReportProgress(0, tasks[ih.currentTaskIndex]);

                        //***** wait for static ip to be assigned.. (important: valid ip must be assigned in order for ssh to work..)
                        string output = "";
                        bool configFileAvailable = false;
                        while (true)
                        {
                            try
                            {
                                string error = "";
                                // ls prints nothing to stdout when the file is missing, so wc -l
                                // gives "0" for an unconfigured VM and "1" for one that already
                                // has the config file.
                                ssh.RunCmd("ls /opt/nda/main.cfg | wc -l", ref output, ref error);

                                // "0" means the appliance can be configured. "1" fails the task,
                                // because an appliance that has already been configured is not
                                // configured again. Any other output is logged and the check runs
                                // again a second later.
                                if (output.ToLower() == "0")
                                {
                                    configFileAvailable = true;
                                    tasks[ih.currentTaskIndex].notes = "Ready to be configured.";
                                    tasks[ih.currentTaskIndex].success = "yes";
                                    LogTask();
                                    break;
                                }
                                else if (output.ToLower() == "1")
                                {
                                    tasks[ih.currentTaskIndex].notes = "VM was previously configured. Cannot configure again.";
                                    tasks[ih.currentTaskIndex].success = "no";
                                    LogTask();
                                    return;
                                }
                                else
                                {
                                    ih.WriteToLog("Output: " + output, true);
                                    ih.WriteToLog("Error: " + error, true);
                                }
                            }
                            catch (Exception ex)
                            {
                                output = ex.Message;
                            }
                            Thread.Sleep(1000);
                        }

                        if (!configFileAvailable)
                        {
                            tasks[ih.currentTaskIndex].notes = output;
                            tasks[ih.currentTaskIndex].success = "no";
                            LogTask();

                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        tasks[ih.currentTaskIndex].notes = ex.Message;
                        tasks[ih.currentTaskIndex].success = "no";
                        LogTask();

                        return;
                    }

                }

                // The last three tasks, from index 4 to 6, are run by the helper over SSH. Each
                // returns false on failure, which ends the run without setting installSuccess.
                if (ih.RunConfigSetupOnLinux(ssh) == false) return;

                if (ih.WaitForNdaToStartOnLinux(ssh) == false) return;

                if (ih.UpdateNdaOnLinux(ssh) == false) return;

                // Reached only when every task above succeeded.
                installSuccess = true;
            }
            catch { }
        }

        /// <summary>
        /// Runs on the UI thread. A "next" report only moves the spinner to the row given by
        /// ProgressPercentage, and returns before repainting. Any other report, including the
        /// stateless ones from LogTask, repaints the grid so CellFormatting shows the latest Task
        /// values.
        /// </summary>
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.UserState != null)
                {
                    if (e.UserState.ToString() == "next")
                    {
                        // X of 21 and the base offset of 48 match the spinner's designed starting
                        // location of (21, 48).
                        Rectangle cellRectangle = dgv.GetCellDisplayRectangle(0, e.ProgressPercentage, true);
                        currentPictureBox.Location = new Point(21, cellRectangle.Y + 48);

                        return;
                    }
                }
            }
            catch { }

            dgv.Invalidate();
        }

        /// <summary>
        /// On success it shows the dialog and then ends the process, so the lines below the try run
        /// only when the install failed. In that case the resume button is shown.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                currentPictureBox.Visible = false;
                if (installSuccess == true)
                {
                    //***** successfully finished all the tasks...
                    SetImageIndex(0);
                    ih.WriteToLog("Setup was successful.", true);
                    SuccessForm form = new SuccessForm();
                    form.ShowDialog(this);

                    // Ends the whole process straight away, so nothing after this line runs on
                    // success.
                    Environment.Exit(0);
                }
                else
                {
                    resumeButton.Visible = true;
                }
            }
            catch { }

            wizardControl.SetWizardButtons(false, true, false);

            ih.WriteToLog("Setup failed.", true);
        }

        /// <summary>
        /// Runs "netplan apply" in the guest through Invoke-VMScript. Every error is swallowed, so
        /// this step never fails the install.
        /// </summary>
        private void PerformNetplanApply()
        {
            try {
                string cmd = string.Format("Invoke-VMScript -VM '{0}' -ScriptText \"/usr/sbin/netplan apply\" -GuestUser root -GuestPassword GUEST_ROOT_PASSWORD",
                                PsSingle(SharedData.appliance.Id));

                // Always runs both tries, one second apart, whether or not the first one
                // succeeded.
                for (int tryApply = 1; tryApply <= 2; tryApply++)
                {
                    try
                    {
                        List<PsCmd> commands = new List<PsCmd>();
                        Util.AddPowershellConnectCommands(commands);
                        commands.Add(new PsCmd(cmd));
                        PowerShellUtil.RunCommands(commands, null);
                    }
                    catch
                    {
                    }

                    Thread.Sleep(1000);
                }
            }
            catch { }
        }
    }
}
