/*
 * Runs the Hyper-V install as a chain of steps on a BackgroundWorker and shows each step as a row
 * in a grid. OnShow builds an InstallHelper over the shared task list and the worker, registers
 * the tasks in order and starts the worker. bgw_DoWork walks the chain and returns at the first
 * step that fails; the helper steps and the local VM-creation code update Task objects and call
 * ReportProgress. The UI thread then moves the spinner or redraws the grid, and CellFormatting
 * reads every cell straight from each row's Task. After a failure the Resume button starts the
 * same chain again, and steps already marked "yes" or counted in vmCounter are skipped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using Ionic.Zip;
using Renci.SshNet;
using System.Linq;
using System.Diagnostics.CodeAnalysis; 
using System.Runtime.CompilerServices;
using System.Windows.Forms.VisualStyles; 
using System.Management.Automation;
          
namespace Inspector2Installer.Controls
{
    public class InstallHyperVControl : GenericWizard.WizardScreen
    {
        /// <summary>
        /// Screen name, passed to InitWizardScreen and to wizardControl.EnableButton so both refer
        /// to the same wizard entry.
        /// </summary>
        private string sn = "Install (Hyper-V)";
        
        protected InstallHelper ih;
        /// <summary>
        /// Created in bgw_DoWork only once the guest IP is known, then handed to every later helper
        /// step.
        /// </summary>
        protected SshConnection ssh = null;
        
        /// <summary>
        /// Styles chosen per status by SetCellSymbol; the Wingdings fonts decide how the status
        /// glyphs are drawn.
        /// </summary>
        DataGridViewCellStyle greenStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle redStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle blueStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle greenStyle2 = new DataGridViewCellStyle(); 

        /// <summary>
        /// Shared with InstallHelper, and each grid row's Tag holds the same Task object, so
        /// changes made on the worker thread show up after the grid is invalidated. Index order
        /// must match the order in which bgw_DoWork advances ih.currentTaskIndex.
        /// </summary>
        protected List<Task> tasks = new List<Task>();

        int dgvHeight = -1; 

        /// <summary>
        /// Counts the finished sub-steps of InstallVirtualMachine and is passed by ref. It keeps
        /// its value across resumes, so a retry skips the sub-steps that already ran; it reaches 5
        /// after a full run.
        /// </summary>
        int vmCounter = 0;
        
        /// <summary>
        /// Set only as the last statement of a fully successful bgw_DoWork and cleared by
        /// DoInstall; bgw_RunWorkerCompleted branches on it.
        /// </summary>
        protected bool installSuccess = false;

        private Panel panel1;
        private Button resumeButton;
        private LinkLabel logLinkLabel;
        private Panel panel2;
        private Label label1;
        protected Label appIdLlabel;
        private PictureBox currentPictureBox;
        private DataGridView dgv;
        private DataGridViewTextBoxColumn CheckColumn;
        private DataGridViewTextBoxColumn TaskColumn;
        private DataGridViewTextBoxColumn NotesColumn;
        protected BackgroundWorker bgw;
        private IContainer components = null;

        public InstallHyperVControl()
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

        public void SetControls()
        {
            // Marks the screen as not completed, then sets the wizard buttons and image for
            // whichever state screenCompleted holds.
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

        public override bool OnShow()
        {
                // The helper gets the task list and the worker so it can change task state and
                // report progress itself; the log file lives in the download folder.
                ih = new InstallHelper(SharedData.appliance.Id, tasks, bgw, SharedData.downloadDir + "\\installlog.txt");

                appIdLlabel.Text = "Appliance ID: " + ApplianceIdControl.GetApplianceDisplayName(SharedData.appliance);
             
                ih.WriteToLog("Start of install.", false);
                ih.WriteToLog("Installer Version: " + Version.version, true);
                ih.WriteToLog("Culture: " + CultureInfo.CurrentCulture, true);

                ih.LogSystemInfo();


                // Row order is execution order: EXTRACT is index 0 and NDA-UPD is index 7,
                // matching the sequence in bgw_DoWork.
                AddTask("EXTRACT", "Extract Virtual Machine", "Extracting Virtual machine from download bundle to Install Folder...");
                AddTask("VS-EXTERNAL", "Create External Virtual Switch", "Creating external Virtual Switch...");
                AddTask("NDA-VM", "Create Virtual Machine", "Creating Virtual Machine...");
                AddTask("NET-SETUP", "Configure Network Settings", "Waiting for Virtual Machines to start up...");
                AddTask("NDA-STATUS", "Check VM Configuration Status", "Checking VM configuration status...");
                AddTask("NDA-CFG", "Configure Virtual Appliance Settings", "Waiting for Virtual Appliance Settings to be applied (will reboot after)...");
                AddTask("NDA-SRV", "Appliance Services Running", "Waiting on Appliance Services to start (can take up to 5 minutes)...");
                AddTask("NDA-UPD", "Update Virtual Appliance to Latest Version (via Internet)", "Waiting on Virtual Appliance to update itself (can take up to 5 minutes)...");
                             
                // Clears status and notes so every row starts with an empty status cell and no
                // notes.
                foreach (Task task in tasks)
                {
                    task.notes = "";
                    task.success = "";                    
                }

                ih.WriteToLog("Settings:", true);
                ih.WriteToLog("  Configuration:", true);
                ih.WriteToLog("    Install Target: " + SharedData.virtualizationTarget, true);
                ih.WriteToLog("    Appliance ID: " + SharedData.appliance.Id, true);
                ih.WriteToLog("    Install Folder: " + SharedData.installDir, true);
                ih.WriteToLog("    Virtual Switch: " + SharedData.externalVirtualSwitch, true);
                ih.WriteToLog("    Virtual Hard Drive: " + SharedData.installDir + "\\" + SharedData.appliance.Id + ".vhdx", true);                
                ih.WriteToLog("    Virtual Machine: Ready to install", true);
                ih.WriteToLog("    Auto Update: " + SharedData.autoUpdate.ToString(), true);
                ih.WriteToLog("    Update Site: " + SharedData.updateSite, true);

                ih.WriteToLog("  Network Settings:", true);
                if (SharedData.networkSettings.useDHCP)
                    ih.WriteToLog("    IP Address: (use DHCP)", true);
                else
                {
                    ih.WriteToLog("    IP Address: " + SharedData.networkSettings.ip, true);
                    ih.WriteToLog("    Netmask: " + SharedData.networkSettings.netmask, true);
                    ih.WriteToLog("    Gateway: " + SharedData.networkSettings.gateway, true);
                    string dnsstr = SharedData.networkSettings.dns1;
                    if (SharedData.networkSettings.dns2 != "")
                        dnsstr = dnsstr + ", " + SharedData.networkSettings.dns2;
                    ih.WriteToLog("    DNS: " + dnsstr, true);
                }

                wizardControl.EnableButton(sn);
                sectionLabel.Font = boldFont;
                wizardControl.SetNextButtonText("Finish");
                wizardControl.SetBackButtonAppearance(true, false);

                SetControls();
                
                // Starts the worker and returns at once; progress and completion come back through
                // the bgw event handlers.
                DoInstall();

                return base.OnShow();
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a PowerShell single-quoted literal, e.g.
        /// it's becomes it''s. Null stays null, which concatenates as an empty string.
        /// </summary>
        private static string PsQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        // -------------------------------------------
        // VIRTUAL MACHINE CREATE 
        // -------------------------------------------
        private bool InstallVirtualMachine(string vmname, string vhd, string memGb, string memGbMin, int generation, string vs, ref int vmCounter)
        {
            // Each of the four setup stages runs only while vmCounter is below its threshold and
            // bumps it after RunScript returns. If a script throws, the counter stays put, so a
            // resume starts again at the failed stage. Starting the VM always runs.
            // Internal mode overrides both memory sizes so the VM asks for 1GB.
            if (SharedData.internalMode) // Force 1GB for testing
            {
                memGb = "1GB";
                memGbMin = "1GB";
            }

            tasks[ih.currentTaskIndex].notes = "Creating virtual machine...";
            // Progress 0 with the Task as state makes ProgressChanged invalidate the grid, so the
            // new note is redrawn.
            this.bgw.ReportProgress(0, tasks[ih.currentTaskIndex]); 
           
            if (vmCounter < 1)
            {
                Thread.Sleep(500);
                // memGb goes into the command unquoted, so it must be a PowerShell size literal
                // such as "4GB".
                PowerShellUtil.RunScript("New-VM -Name '" + PsQuote(vmname) + "' -MemoryStartupBytes " + memGb + " -VHDPath '" + PsQuote(vhd) + "' -SwitchName '" + PsQuote(vs) + "' -Path '" + PsQuote(SharedData.installDir) + "'", ih);
                vmCounter++;
            }

            if (vmCounter < 2)
            {
                tasks[ih.currentTaskIndex].notes = "Setting vm parameters...";
                this.bgw.ReportProgress(0, tasks[ih.currentTaskIndex]); 
                Thread.Sleep(500);
                // Makes the VM start automatically with the host after a 60-second delay.
                PowerShellUtil.RunScript("Set-VM -Name '" + PsQuote(vmname) + "' -ProcessorCount " + SharedData.cpusToUse + " -AutomaticStartDelay 60 -AutomaticStartAction Start", ih);
                vmCounter++;
            }

            if (vmCounter < 3)
            {
                tasks[ih.currentTaskIndex].notes = "Setting memory parameters...";
                this.bgw.ReportProgress(0, tasks[ih.currentTaskIndex]); 
                Thread.Sleep(500);
                PowerShellUtil.RunScript("Set-VMMemory -VMName '" + PsQuote(vmname) + "' -DynamicMemoryEnabled $false", ih);
                vmCounter++;
            }

            if (vmCounter < 4)
            {
                tasks[ih.currentTaskIndex].notes = "Enabling Integration Service...";
                this.bgw.ReportProgress(0, tasks[ih.currentTaskIndex]); 
                Thread.Sleep(500);
                // Enables every integration service that is currently disabled; services already
                // enabled are filtered out.
                PowerShellUtil.RunScript("Get-VM -Name '" + PsQuote(vmname) + "' | Get-VMIntegrationService | ? {-not($_.Enabled)} | Enable-VMIntegrationService", ih);
                vmCounter++;
            }

            tasks[ih.currentTaskIndex].notes = "Starting VM...";
            this.bgw.ReportProgress(0, tasks[ih.currentTaskIndex]); 
            Thread.Sleep(500);
            // Only a start error whose message contains 0x8007000E leads to the retry with less
            // memory. Any other error marks the task failed and returns false.
            bool notEnoughMemory = false;
            try
            {
                PowerShellUtil.RunScript("Start-VM -Name '" + PsQuote(vmname) + "'", ih);
            }
            catch (Exception e)
            {
                if (e.Message.Contains("0x8007000E"))
                    notEnoughMemory = true; 
                else
                {
                    tasks[ih.currentTaskIndex].notes = e.Message;
                    tasks[ih.currentTaskIndex].success = "no";
                    ih.LogTask();
                    return false;
                }
            }

			// Lowers startup memory to memGbMin and starts again. An exception here is not caught
			// in this method and lands in the caller's catch in bgw_DoWork.
			if (notEnoughMemory)
            {
                ih.WriteToLog("Failed to start VM due to insufficient memory. Setting minimum memory and trying to start again.", true);
                PowerShellUtil.RunScript("Set-VM -VMName '" + PsQuote(vmname) + "' -MemoryStartupBytes " + memGbMin, ih);
                PowerShellUtil.RunScript("Start-VM -Name '" + PsQuote(vmname) + "'", ih);
                ih.WriteToLog("VM Started.", true);
            }

            vmCounter++;            
            return true;

        }

        void CopyFileWithProgress(string src, string dst)
        {
            // Copies in 20 MB blocks. The destination is deleted first because FileMode.CreateNew
            // throws if the file exists.
            byte[] buffer = new byte[1024 * 1024 * 20];

            if (File.Exists(dst))
                File.Delete(dst);
                                            
            using (FileStream source = new FileStream(src, FileMode.Open, FileAccess.Read))
            {
                long fileLength = source.Length;
                using (FileStream dest = new FileStream(dst, FileMode.CreateNew, FileAccess.Write))
                {
                    long totalBytes = 0;
                    int currentBlockSize = 0;
                    long counter = 0;
                    
                    // An empty source returns 0 on the first Read, so the loop body and its
                    // division by fileLength never run.
                    while ((currentBlockSize = source.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        totalBytes += currentBlockSize;
                        dest.Write(buffer, 0, currentBlockSize);

                        // Reports after blocks 0, 10, 20 and so on, i.e. roughly every 200 MB.
                        // E.g. 300 MB copied of 600 MB gives r = 50 and the note "50% copied...".
                        if (counter++ % 10 == 0)
                        {
                            double r = totalBytes * 100.0 / fileLength;
                            r = Math.Round(r, 2);
                            tasks[ih.currentTaskIndex].notes = r + "% copied...";
                            this.bgw.ReportProgress(0, tasks[ih.currentTaskIndex]);
                        }                        
                    }
                }
            }
        }

        // -------------------------------------------
        // DO INSTALL
        // -------------------------------------------
        protected virtual void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. Each step returns false or an empty IP on failure and the
            // method returns early, leaving installSuccess false. The outer catch swallows
            // everything, so any exception also ends as a failed install in
            // bgw_RunWorkerCompleted.
            try
            {
                // Keeps the text before "[" and trims it, e.g. "External [Hyper-V]" becomes
                // "External". On Azure, or when nothing is left, the full name is used.
                string switchName = Util.GetStringBefore(SharedData.externalVirtualSwitch, "[").Trim();
                if (SharedData.onAzure)    // No [Hyper-V] tag is provided when using Azure
                    switchName = SharedData.externalVirtualSwitch;
                if (switchName == "")
                    switchName = SharedData.externalVirtualSwitch;

                ih.WriteToLog("Final VS Name: " + switchName); 

                // Reset before the chain runs; the increment before VM creation moves the index
                // onto the NDA-VM row.
                ih.currentTaskIndex = -1;
                
                dgvHeight = dgv.Height; // Record DGV height in case of resume events. It seems to alter the height when progress isn't shown.
                string applianceId = SharedData.appliance.Id;

                if (!ih.ExtractBundleForHyperV())
                    return;
                
                if (!ih.CreateHyperVExternalSwitch(switchName))
                    return;

                // Advances to the next task and sends "next" with the new index as the progress
                // value, so ProgressChanged moves the spinner to that row.
                bgw.ReportProgress(ih.currentTaskIndex += 1, "next");
                              
                // On a resume the VM step is skipped when an earlier run already marked it
                // successful.
                if (tasks[ih.currentTaskIndex].success != "yes")
                {
                    // NDA-VM Create Virtual Machine

                    try
                    {
                        tasks[ih.currentTaskIndex].success = "";
                        tasks[ih.currentTaskIndex].notes = "Initializing...";
                        ih.LogTask();
                        this.bgw.ReportProgress(0, tasks[ih.currentTaskIndex]);

                        string vhdFilename = SharedData.installDir + "\\" + applianceId + ".vhdx";
                     
                        if (InstallVirtualMachine(applianceId, vhdFilename, SharedData.memLinux, SharedData.memLinuxMin, 1, switchName, ref vmCounter))
                        {
                            tasks[ih.currentTaskIndex].notes = "Success";
                            tasks[ih.currentTaskIndex].success = "yes";
                            ih.LogTask();
                        }
                        else
                        {
                            tasks[ih.currentTaskIndex].notes = "View log for error message.";
                            tasks[ih.currentTaskIndex].success = "no";
                            ih.LogTask();
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        tasks[ih.currentTaskIndex].notes = ex.Message;
                        tasks[ih.currentTaskIndex].success = "no";
                        ih.LogTask();
                        return;
                    }
                }

                string newIp = ih.GetHyperVGuestIP();
                
                // An empty string means no guest IP was found; the chain stops with installSuccess
                // false.
                if (newIp == "")
                    return;
                
                ssh = new SshConnection(newIp, "root", "SSH_PASSWORD_PLACEHOLDER");
                SharedData.vmIp = newIp; // store Vm IP for post-install use
                                                
                // The four SSH steps run in the order of the last four tasks, each needing the one
                // before it to succeed.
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
            catch (Exception ex)
            {
                tasks[ih.currentTaskIndex].notes = ex.Message;
                tasks[ih.currentTaskIndex].success = "no";
                ih.LogTask();
            }

        }

        /// <summary>
        /// Runs on the UI thread. A "next" state places the spinner beside the row given by
        /// ProgressPercentage and returns without redrawing. Any other report invalidates the grid
        /// so CellFormatting rereads the Task fields.
        /// </summary>
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.UserState != null && e.UserState + "" == "next")
                {
                    Rectangle r = dgv.GetCellDisplayRectangle(0, e.ProgressPercentage, true);
                    currentPictureBox.Location = new Point(21, r.Y + 48);

                    return;
                }
            }
            catch { }

            dgv.Invalidate(); 
        }

        /// <summary>
        /// On success it shows the success dialog and then ends the process with Environment.Exit.
        /// Otherwise it shows the Resume button so the user can run the chain again.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                currentPictureBox.Visible = false;
                
                if (installSuccess)
                {
                    SetImageIndex(0);
                    ih.WriteToLog("Setup was successful.", true);

                    SuccessForm f = new SuccessForm();
                    f.ShowDialog(this);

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
        /// The row values are only initial; CellFormatting replaces them with the Task's current
        /// fields, read through the row Tag.
        /// </summary>
        public void AddTask(string code, string name, string msg)
        {
            Task task = new Task();
            task.code = code;
            task.name = name;
            task.msg = msg;

            int index = dgv.Rows.Add(new object[] { task.success, task.name, task.notes });
            dgv.Rows[index].Tag = task;
            tasks.Add(task);
        }


        /// <summary>
        /// Maps a status, ignoring case, to a glyph, style and tooltip. An empty or unknown status
        /// keeps its text and the default style, and a non-string value is left unchanged.
        /// </summary>
        private void SetCellSymbol(DataGridViewCell cell, DataGridViewCellFormattingEventArgs e)
        {
            if (!(e.Value is string status))
                return;

            switch (status.ToLower())
            {
                case "yes": e.Value = "ü"; cell.Style = greenStyle; cell.ToolTipText = "Task successful"; break;
                case "no": e.Value = "û"; cell.Style = redStyle; cell.ToolTipText = "Task failed"; break;
                case "-": e.Value = "–"; cell.Style = greenStyle2; break;               // larger dash for previously done task
                case "?": cell.Style = blueStyle; cell.ToolTipText = "Task remaining"; break;
            }
        }

        /// <summary>
        /// Each cell takes its value from the row's Task: status for CheckColumn, notes for
        /// NotesColumn and the name for any other column. Formatting errors are ignored, so a cell
        /// can stay as it was.
        /// </summary>
        private void dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataGridViewCell cell = dgv[e.ColumnIndex, e.RowIndex];


                if (dgv.Columns[e.ColumnIndex].Name.Equals("CheckColumn"))
                {
                    Task task = dgv.Rows[e.RowIndex].Tag as Task;
                    e.Value = task.success;
                    SetCellSymbol(cell, e);
                }
                else if (dgv.Columns[e.ColumnIndex].Name.Equals("NotesColumn"))
                {
                    Task task = dgv.Rows[e.RowIndex].Tag as Task;
                    e.Value = task.notes;
                }
                else
                {
                    Task task = dgv.Rows[e.RowIndex].Tag as Task;
                    e.Value = task.name;
                }

            }
            catch { }
        }

        /// <summary>
        /// Used for the first run and for resume. The Resume button is hidden while the worker
        /// runs, which keeps RunWorkerAsync from being called on a busy worker.
        /// </summary>
        protected void DoInstall()
        {
            resumeButton.Visible = false; 
            installSuccess = false;
            wizardControl.SetWizardButtons(false, false, true);
            currentPictureBox.BringToFront();
            currentPictureBox.Visible = true;

            ih.currentTaskIndex = 0;
            bgw.RunWorkerAsync();
        }

        private void logLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the install log in Notepad; a failure to launch is ignored.
                Process.Start("notepad.exe", ih.logName);
            }
            catch { }
        }

        private void resumeButton_Click(object sender, EventArgs e)
        {
            // Task states and vmCounter are kept, so the rerun skips the VM step if it succeeded
            // and skips the VM sub-steps already done.
            ih.WriteToLog("Retrying install.", true);            
            DoInstall(); 
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the worker and grid events. The Resume button and log link
        /// sit in panel1; the grid, spinner and labels sit in panel2.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.resumeButton = new Button();
            this.logLinkLabel = new LinkLabel();
            this.panel2 = new Panel();
            this.label1 = new Label();
            this.appIdLlabel = new Label();
            this.currentPictureBox = new PictureBox();
            this.dgv = new DataGridView();
            this.CheckColumn = new DataGridViewTextBoxColumn();
            this.TaskColumn = new DataGridViewTextBoxColumn();
            this.NotesColumn = new DataGridViewTextBoxColumn();
            this.bgw = new BackgroundWorker();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.currentPictureBox)).BeginInit();
            ((ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.resumeButton);
            this.panel1.Controls.Add(this.logLinkLabel);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 250);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(692, 156);
            this.panel1.TabIndex = 99;
            // 
            // resumeButton
            // 
            this.resumeButton.Location = new Point(10, 19);
            this.resumeButton.Name = "resumeButton";
            this.resumeButton.Size = new Size(118, 23);
            this.resumeButton.TabIndex = 91;
            this.resumeButton.Text = "Resume Install";
            this.resumeButton.UseVisualStyleBackColor = true;
            this.resumeButton.Click += new EventHandler(this.resumeButton_Click);
            // 
            // logLinkLabel
            // 
            this.logLinkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.logLinkLabel.AutoSize = true;
            this.logLinkLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.logLinkLabel.Location = new Point(590, 0);
            this.logLinkLabel.Name = "logLinkLabel";
            this.logLinkLabel.Size = new Size(92, 15);
            this.logLinkLabel.TabIndex = 90;
            this.logLinkLabel.TabStop = true;
            this.logLinkLabel.Text = "View Install Log";
            this.logLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.logLinkLabel_LinkClicked);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.appIdLlabel);
            this.panel2.Controls.Add(this.currentPictureBox);
            this.panel2.Controls.Add(this.dgv);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(692, 250);
            this.panel2.TabIndex = 100;
            // 
            // label1
            // 
            this.label1.Location = new Point(7, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(512, 15);
            this.label1.TabIndex = 88;
            this.label1.Text = "Installing Inspector 2 virtual appliance. This process typically takes between 10-20 minutes.";
            // 
            // appIdLlabel
            // 
            this.appIdLlabel.Location = new Point(7, 28);
            this.appIdLlabel.Name = "appIdLlabel";
            this.appIdLlabel.Size = new Size(512, 15);
            this.appIdLlabel.TabIndex = 92;
            this.appIdLlabel.Text = "Appliance ID: NDA1-XXXX";
            // 
            // currentPictureBox
            // 
            this.currentPictureBox.Image = Inspector2Installer.Properties.Resources.ajax_loader;
            this.currentPictureBox.Location = new Point(21, 48);
            this.currentPictureBox.Name = "currentPictureBox";
            this.currentPictureBox.Size = new Size(18, 18);
            this.currentPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.currentPictureBox.TabIndex = 89;
            this.currentPictureBox.TabStop = false;
            this.currentPictureBox.Visible = false;
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.AllowUserToResizeColumns = false;
            this.dgv.AllowUserToResizeRows = false;
            alternatingStyle.SelectionBackColor = Color.White;
            alternatingStyle.SelectionForeColor = Color.Black;
            this.dgv.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.dgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeaderStyle.BackColor = SystemColors.Control;
            columnHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            columnHeaderStyle.ForeColor = SystemColors.WindowText;
            columnHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dgv.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new DataGridViewColumn[] {
                this.CheckColumn,
                this.TaskColumn,
                this.NotesColumn});
            defaultStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultStyle.BackColor = SystemColors.Window;
            defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            defaultStyle.ForeColor = SystemColors.ControlText;
            defaultStyle.SelectionBackColor = Color.White;
            defaultStyle.SelectionForeColor = Color.Black;
            defaultStyle.WrapMode = DataGridViewTriState.False;
            this.dgv.DefaultCellStyle = defaultStyle;
            this.dgv.Location = new Point(10, 46);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dgv.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dgv.RowHeadersVisible = false;
            rowsStyle.SelectionBackColor = Color.White;
            rowsStyle.SelectionForeColor = Color.Black;
            this.dgv.RowsDefaultCellStyle = rowsStyle;
            this.dgv.ScrollBars = ScrollBars.None;
            this.dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new Size(672, 199);
            this.dgv.TabIndex = 85;
            this.dgv.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgv_CellFormatting);
            // 
            // CheckColumn
            // 
            this.CheckColumn.HeaderText = "";
            this.CheckColumn.Name = "CheckColumn";
            this.CheckColumn.ReadOnly = true;
            this.CheckColumn.Resizable = DataGridViewTriState.True;
            this.CheckColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.CheckColumn.Width = 40;
            // 
            // TaskColumn
            // 
            this.TaskColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            this.TaskColumn.HeaderText = "Task";
            this.TaskColumn.Name = "TaskColumn";
            this.TaskColumn.ReadOnly = true;
            this.TaskColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.TaskColumn.Width = 5;
            // 
            // NotesColumn
            // 
            this.NotesColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.NotesColumn.HeaderText = "Notes";
            this.NotesColumn.Name = "NotesColumn";
            this.NotesColumn.ReadOnly = true;
            this.NotesColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.DoWork += new DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.ProgressChanged += new ProgressChangedEventHandler(this.bgw_ProgressChanged);
            this.bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // InstallHyperVControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "InstallHyperVControl";
            this.Size = new Size(692, 511);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.currentPictureBox)).EndInit();
            ((ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
        }
    }
 }
