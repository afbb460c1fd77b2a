/*
 * Connects to the virtualization server on a background worker and fills the shared installer data
 * that the next wizard step reads. SetControls copies the trimmed server, user and password into
 * SharedData on every change and allows Next only when all three are filled. OnFinish, or Enter in
 * the password box, starts bgw_DoWork. That method clears every shared collection and runs one
 * batch of scripted commands for datacenters, datastores, NICs, port groups, switches, CPU and
 * version, then another batch per datacenter to build the resource tree. Any failure or failed
 * check ends up as text in bgwErr, which OnFinish and bgw_RunWorkerCompleted show in the red error
 * label.
 */
namespace Inspector2Installer.Controls
{
    using Inspector2Installer.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Inspector2Installer;
    using System.Collections.Generic;
    using Inspector2Installer.Data;

    public class VmwareServerControl : GenericWizard.WizardScreen
    {
        private TextBox serverTextBox;
        private TextBox userTextBox;
        private TextBox pwdTextBox;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        private Panel loginPanel;
        private Label progressLabel;
        private PictureBox pictureBox1;
        private Label errLabel;
        /// <summary>
        /// Runs the scripted commands off the UI thread and reports each command's status text
        /// through ProgressChanged.
        /// </summary>
        private BackgroundWorker bgw;
        private Panel textboxPanel;
        private string sn = "VMware Server";        // Make sure this name is the same as the corresponding wizard screen.
        /// <summary>
        /// Holds the error text from the last run, and empty means success. DoLogin resets it,
        /// bgw_DoWork sets it, and OnFinish reads it once the worker is no longer busy.
        /// </summary>
        private string bgwErr = "";
        private IContainer components = null;

        public VmwareServerControl()
        {
            InitializeComponent();
            InitWizardScreen(sn);
            errLabel.Text = "";
            // In debug mode the connection fields are prefilled, so the screen can be passed
            // without typing.
            if (SharedData.debugMode)
            {
                serverTextBox.Text = "172.18.0.253";
                userTextBox.Text = "root";
                pwdTextBox.Text = "<vmware-password>";
            }
        }

        private void VmwareServerControl_Load(object sender, EventArgs e)
        {
        }

        public override bool OnShow()
        {
            wizardControl.EnableButton(sn);
            this.sectionLabel.Font = boldFont;
            wizardControl.SetNextButtonText("Next >");
            SetControls();
            return base.OnShow();
        }

        /// <summary>
        /// Called on every text change, from OnShow and after the worker finishes, so SharedData
        /// always holds the current trimmed field values before a login starts.
        /// </summary>
        public void SetControls()
        {
            errLabel.Text = "";
            // TextChanged can fire before the screen is attached to a wizard, so nothing is stored
            // or toggled until then.
            if (wizardControl == null) return;

            bool enableNextButton = true;

            SharedData.vmwareUser = userTextBox.Text.Trim();
            SharedData.vmwarePwd = pwdTextBox.Text.Trim();
            SharedData.vmwareServer = serverTextBox.Text.Trim();
            // A field holding only spaces counts as blank because the values were trimmed first.
            if (SharedData.vmwareUser == "" || SharedData.vmwarePwd == "" || SharedData.vmwareServer == "") enableNextButton = false;

            if (enableNextButton)
            {
                wizardControl.SetWizardButtons(true, true, true);
            }
            else
            {
                wizardControl.SetWizardButtons(true, false, true);
            }

        }

        private void pwdTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the password box acts like pressing Next.
            if (e.KeyCode == Keys.Return)
            {
                if (userTextBox.Text.Trim() != "" && pwdTextBox.Text.Trim() != "")
                {
                    // A login already in progress is left alone rather than starting a second run
                    // on the same worker.
                    if (bgw.IsBusy) return;
                    if (OnFinish())
                    {
                        // OnFinish only reports success, so this handler moves on to the settings
                        // screen itself, by its screen name.
                        wizardControl.ShowScreenByName("VMware VM Settings");
                    }
                }
            }
        }
        /// <summary>
        /// Holds the Next click until the login finishes. The Back and Next buttons are greyed,
        /// DoLogin starts the worker, and Application.DoEvents keeps the message loop running so
        /// the progress label still updates. Returning false keeps the wizard on this screen and
        /// shows bgwErr.
        /// </summary>
        public override bool OnFinish()
        {
            errLabel.Text = "";
            wizardControl.SetBackButtonAppearance(true, false);
            wizardControl.SetNextButtonAppearance(true, false);
            DoLogin();
            while (bgw.IsBusy) Application.DoEvents();
            wizardControl.SetBackButtonAppearance(true, true);
            wizardControl.SetNextButtonAppearance(true, true);
            if (bgwErr == "")
            {
                SetImageIndex(0);
                this.sectionLabel.Font = normalFont;
                return true;
            }
            else
            {
                errLabel.Text = bgwErr;
                SetImageIndex(-1);
                return false;
            }
        }

        /// <summary>
        /// Turns one command's list output into ResourceNode records. Each record is read as four
        /// "key : value" lines in the order name, id, parent, parent id, taking the value after the
        /// colon, and the parent line is read only to step past it. Example: "", "Name : C1", "Id :
        /// X-1", "Parent : p", "ParentId : Folder-2" gives a node C1 hung directly under the
        /// datacenter node.
        /// </summary>
        private void ParseResouceOutput(ResourceNode root, Inspector2Installer.PsCmd cmd, Inspector2Installer.Data.RESOURCE_TYPE resourceType)
        {
            for (int x = 0; x < cmd.results.Count; x++)
            {
                // Any exception while reading a record, such as an index past the end of the
                // results or a failing Add to the mapping, is swallowed, and the loop resumes from
                // wherever x has reached.
                try
                {
                    // Blank lines are stepped over one at a time until a name line is reached.
                    if (cmd.results[x].Trim() == "") continue;
                    ResourceNode r = new ResourceNode();
                    r.resourceType = resourceType;
                    // Each x++ moves to the next line of the same record. The for loop's own x++
                    // then passes over the line after the parent id before the next record is
                    // looked for.
                    r.name = Util.GetStringAfter(cmd.results[x++].Trim(), ":").Trim();
                    r.id = Util.GetStringAfter(cmd.results[x++].Trim(), ":").Trim();
                    string junk = Util.GetStringAfter(cmd.results[x++].Trim(), ":").Trim();
                    string parentId = Util.GetStringAfter(cmd.results[x++].Trim(), ":").Trim();
                    // Every node is registered by id, so later records, including those from the
                    // next command, can find it as their parent.
                    SharedData.vmwareResourceMapping.Add(r.id, r);
                    if (resourceType == RESOURCE_TYPE.VMHost) SharedData.vmwareVmHostFound = true;
                    // A parent id beginning with "Folder" puts the resource at the top of the
                    // datacenter, hung from the root node passed in.
                    if (parentId.StartsWith("Folder"))
                    {
                        root.AddNode(r);
                    }
                    else
                    {
                        // A parent that is not registered yet leaves the node out of the tree,
                        // though it stays in the id mapping. The parse order in
                        // GetDatacenterResources (clusters, then hosts, then pools) lets a child
                        // find a parent of an earlier type.
                        if (SharedData.vmwareResourceMapping.ContainsKey(parentId))
                        {
                            SharedData.vmwareResourceMapping[parentId].AddNode(r);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Adds one datacenter node to the shared list and fills it with that datacenter's
        /// clusters, hosts and resource pools. It runs a fresh batch with its own connect commands,
        /// then selects the datacenter into $dc for the three queries that follow.
        /// </summary>
        private void GetDatacenterResources(string name)
        {
            ResourceNode dcNode = new ResourceNode();
            dcNode.name = name;
            dcNode.resourceType = RESOURCE_TYPE.DataCenter;
            SharedData.vmwareDatacenterResources.Add(dcNode);

            List<Inspector2Installer.PsCmd> cmds = new List<Inspector2Installer.PsCmd>();
            Util.AddPowershellConnectCommands(cmds);
            // Single quotes in the name are doubled so the name stays one single-quoted script
            // string: a datacenter called O'Hare becomes 'O''Hare'.
            cmds.Add(new Inspector2Installer.PsCmd("$dc = Get-Datacenter -Name '" + name.Replace("'", "''") + "' | sort name",
                "Getting Datacenter " + name + "..."));
            cmds.Add(new Inspector2Installer.PsCmd("Get-Cluster -Location $dc | select name,id,parent,parentid | fl | out-string",
                name + ": Getting Clusters..."));
            cmds.Add(new Inspector2Installer.PsCmd("Get-VMHost -Location $dc | select name,id,parent,parentid | fl | out-string",
                name + ": Getting VMHosts..."));
            cmds.Add(new Inspector2Installer.PsCmd("Get-ResourcePool -Location $dc | select name,id,parent,parentid | fl | out-string",
                name + ": Getting Resource Pools..."));

            PowerShellUtil.RunCommands(cmds, bgw);

            // Index 4 is the first query after the connect commands and the $dc line, so the code
            // assumes the connect commands fill slots 0 to 2. The three parse calls follow the
            // order in which the queries were added.
            int z = 4;
            ParseResouceOutput(dcNode, cmds[z], RESOURCE_TYPE.Cluster);
            ParseResouceOutput(dcNode, cmds[++z], RESOURCE_TYPE.VMHost);
            ParseResouceOutput(dcNode, cmds[++z], RESOURCE_TYPE.ResourcePool);
            
            dcNode.Sort();
        }

        /// <summary>
        /// Runs on the worker thread. All shared results from any earlier login are cleared first
        /// and the rebuild flag is set, so the settings screen redraws its lists from this run
        /// only. Exceptions from the commands land in bgwErr. Three checks then run in order, and
        /// only the first failure is kept: no host found, appliance id already among the VMs, no
        /// datastores.
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                SharedData.vmwareDatastores.Clear();
                SharedData.vmwarePhysicalNics.Clear();
                SharedData.vmwarePortGroups.Clear();
                SharedData.vmwarePortGroupsWithNics.Clear();
                SharedData.vmwareResourcePools.Clear();
                SharedData.vmwareVirtualSwitches.Clear();
                SharedData.vms.Clear();
                SharedData.vmwareResourceMapping.Clear();
                SharedData.vmwareDatacenterResources.Clear();
                SharedData.vmwareRebuildResourceTree = true;
                SharedData.vmwareVmHostFound = false;

                List<Inspector2Installer.PsCmd> cmds = new List<Inspector2Installer.PsCmd>();
                Util.AddPowershellConnectCommands(cmds);
                cmds.Add(new Inspector2Installer.PsCmd("Get-Datacenter | out-string",
                    "Getting Datacenters..."));
                cmds.Add(new Inspector2Installer.PsCmd("Get-Datastore | sort name | ft -auto | out-string", 
                    "Getting Datastores..."));
                cmds.Add(new Inspector2Installer.PsCmd("Get-View -ViewType HostSystem | %{$_.Config.Network.Pnic | Select Device} | out-string", 
                    "Getting Physical NICs..."));
                cmds.Add(new Inspector2Installer.PsCmd("Get-VirtualPortGroup | where {$_.VirtualSwitch.nic.Count -gt 0 -and $_.Name -ne 'Management Network'}  | select name | out-string", 
                    "Getting Port Groups..."));
                cmds.Add(new Inspector2Installer.PsCmd("Get-VirtualPortGroup | select name | out-string",
                    "Getting Port Groups..."));
                cmds.Add(new Inspector2Installer.PsCmd("Get-VirtualSwitch | select name | out-string", 
                    "Getting Virtual Switches..."));
                cmds.Add(new Inspector2Installer.PsCmd("Get-View -ViewType HostSystem | %{$_.Hardware.cpuinfo} | select NumCpuThreads, NumCpuCores, NumCpuPackages | fl | out-string", 
                    "Getting CPU info..."));
                cmds.Add(new Inspector2Installer.PsCmd("Get-View -ViewType HostSystem -Property Config.Product | select {$_.Config.Product.FullName} | out-string", 
                    "Getting Version info..."));
                cmds.Add(new Inspector2Installer.PsCmd("Get-VM | select name | out-string",
                    "Getting Virtual Machines..."));

                PowerShellUtil.RunCommands(cmds, bgw);
                // Slot 3 is the datacenter list, the first query after the connect commands. Each
                // later section moves z forward by one, in the order the commands were added, so
                // inserting or reordering a command shifts every block below it.
                int z = 3;
                // The first two result lines of each query are skipped, and every remaining line
                // is taken as one datacenter name.
                for (int x = 2; x < cmds[z].results.Count; x++)
                {
                    string dcName = cmds[z].results[x].Trim();
                    // Each datacenter runs another batch of commands, so login time grows with the
                    // number of datacenters.
                    GetDatacenterResources(dcName);
                }
                // Datastores
                z++;
                for (int x = 2; x < cmds[z].results.Count; x++)
                {
                    string val = cmds[z].results[x];
                    VmwareDatastore ds = new VmwareDatastore(val);
                    // Lines that leave the datastore name empty are dropped.
                    if (ds.name != "") SharedData.vmwareDatastores.Add(ds);
                }
                // Physical NICs
                z++;
                for (int x = 2; x < cmds[z].results.Count; x++)
                {
                    string val = cmds[z].results[x].Trim();
                    Util.AddToUniqueList(SharedData.vmwarePhysicalNics, val);
                }
                // Port groups with a NIC
                z++;
                for (int x = 2; x < cmds[z].results.Count; x++)
                {
                    string val = cmds[z].results[x].Trim();
                    Util.AddToUniqueList(SharedData.vmwarePortGroupsWithNics, val);
                }
                // All port groups
                z++;
                for (int x = 2; x < cmds[z].results.Count; x++)
                {
                    string val = cmds[z].results[x].Trim();
                    Util.AddToUniqueList(SharedData.vmwarePortGroups, val);
                }
                // Virtual switches
                z++;
                for (int x = 2; x < cmds[z].results.Count; x++)
                {
                    string val = cmds[z].results[x].Trim();
                    // Every line past the first two is added here, blank ones included.
                    SharedData.vmwareVirtualSwitches.Add(val);
                }
                // CPU info
                try
                {
                    z++;
                    // The output is read by position: the first line is threads, stored as logical
                    // processors; the second is cores; the third is packages, stored as sockets. A
                    // missing line throws, the exception is ignored, and whatever the fields held
                    // before is kept.
                    SharedData.vmwareCpuLogicalProcessors = Util.GetStringAfter(cmds[z].results[0].Trim(), ":").Trim();
                    SharedData.vmwareCpuCoresPerSocket = Util.GetStringAfter(cmds[z].results[1].Trim(), ":").Trim();
                    SharedData.vmwareCpuProcessorSockets = Util.GetStringAfter(cmds[z].results[2].Trim(), ":").Trim();                    
                }
                catch
                {
                }

                // Empty counts fall back to "1", so the values are never empty.
                if (SharedData.vmwareCpuLogicalProcessors == "") SharedData.vmwareCpuLogicalProcessors = "1";
                if (SharedData.vmwareCpuCoresPerSocket == "") SharedData.vmwareCpuCoresPerSocket = "1";
                try
                {
                    int intVal = 1;
                    // TryParse writes 0 when the text is not a number, overwriting the initial 1,
                    // and the Max below brings it back to 1. Example: 16 logical processors with
                    // cpuLimit 8 gives cpusToUse 8, and "abc" gives 1.
                    int.TryParse(SharedData.vmwareCpuLogicalProcessors, out intVal);
                    SharedData.cpusToUse = Math.Min(SharedData.cpuLimit, intVal);
                    SharedData.cpusToUse = Math.Max(SharedData.cpusToUse, 1);
                }
                catch
                {
                }
                // vmware software version
                try
                {
                    z++;
                    // The version is taken from the third result line.
                    SharedData.vmwareVersion  = cmds[z].results[2].Trim();
                }
                catch
                {
                }
                // Virtual machines
                z++;
                for (int x = 2; x < cmds[z].results.Count; x++)
                {
                    Util.AddToUniqueList(SharedData.vms, cmds[z].results[x].Trim());
                }
            }
            catch (Exception ex)
            {
                bgwErr = ex.Message.Trim();
            }

            // Parsing the datacenters sets vmwareVmHostFound when any host record is read, so a
            // login that finds no host fails here even if every command succeeded.
            if (bgwErr == "" && !SharedData.vmwareVmHostFound)
            {
                bgwErr = "No VM Hosts were detected.";
            }

            if (bgwErr == "")
            {
                // The appliance id must not already be one of the names in SharedData.vms.
                if (SharedData.vms.Contains(SharedData.appliance.Id))
                {
                    bgwErr = "A Virtual Machine with the Appliance ID '" + SharedData.appliance.Id + "' already exists.";
                }
            }

            if (bgwErr == "")
            {
                if (SharedData.vmwareDatastores.Count < 1)
                {
                    bgwErr = "No Datastores were detected.";
                }
            }
        }

        /// <summary>
        /// Shows the status text each command passes as UserState. A missing state throws on
        /// ToString, the exception is ignored, and the last text stays.
        /// </summary>
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                progressLabel.Text = e.UserState.ToString();
            }
            catch
            {
            }
        }

        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            loginPanel.Visible = false;
            textboxPanel.Enabled = true;
            if (bgwErr != "")
            {
                // Authentication failures are shown as a short login message instead of the raw
                // command error.
                if (bgwErr.Contains("Authentication Failed"))
                {
                    errLabel.Text = "Invalid login and password."; 
                }
                else
                {
                    errLabel.Text = bgwErr;
                }
            }
            else
            {
                errLabel.Text = "";
                // A successful connection still shows a message when no appliance ids are
                // available.
                if (SharedData.applianceList == null || SharedData.applianceList.Count < 1)
                {
                    errLabel.Text = "No available Appliance IDs are associated with this account.";
                }
            }
            SetControls();
        }

        /// <summary>
        /// Shows the spinner panel and locks the text boxes until bgw_RunWorkerCompleted undoes
        /// both. bgwErr is cleared first so OnFinish does not read an old error. RunWorkerAsync
        /// throws if the worker is already running, which is why the Enter handler checks IsBusy
        /// first.
        /// </summary>
        private void DoLogin()
        {
            loginPanel.Visible = true;
            textboxPanel.Enabled = false;
            errLabel.Text = "";
            bgwErr = "";
            progressLabel.Text = "Connecting to VMware...";
            bgw.RunWorkerAsync();
        }

        private void serverTextBox_TextChanged(object sender, EventArgs e)
        {
            SetControls();
        }

        private void userTextBox_TextChanged(object sender, EventArgs e)
        {
            SetControls();
        }

        private void pwdTextBox_TextChanged(object sender, EventArgs e)
        {
            SetControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serverTextBox = new System.Windows.Forms.TextBox();
            this.userTextBox = new System.Windows.Forms.TextBox();
            this.pwdTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.loginPanel = new System.Windows.Forms.Panel();
            this.progressLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.errLabel = new System.Windows.Forms.Label();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.textboxPanel = new System.Windows.Forms.Panel();
            this.loginPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.textboxPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // serverTextBox
            // 
            this.serverTextBox.Location = new System.Drawing.Point(1, 11);
            this.serverTextBox.Name = "serverTextBox";
            this.serverTextBox.Size = new System.Drawing.Size(366, 20);
            this.serverTextBox.TabIndex = 0;
            this.serverTextBox.TextChanged += new System.EventHandler(this.serverTextBox_TextChanged);
            // 
            // userTextBox
            // 
            this.userTextBox.Location = new System.Drawing.Point(1, 37);
            this.userTextBox.Name = "userTextBox";
            this.userTextBox.Size = new System.Drawing.Size(366, 20);
            this.userTextBox.TabIndex = 1;
            this.userTextBox.TextChanged += new System.EventHandler(this.userTextBox_TextChanged);
            // 
            // pwdTextBox
            // 
            this.pwdTextBox.Location = new System.Drawing.Point(1, 63);
            this.pwdTextBox.Name = "pwdTextBox";
            this.pwdTextBox.Size = new System.Drawing.Size(366, 20);
            this.pwdTextBox.TabIndex = 2;
            this.pwdTextBox.UseSystemPasswordChar = true;
            this.pwdTextBox.TextChanged += new System.EventHandler(this.pwdTextBox_TextChanged);
            this.pwdTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pwdTextBox_KeyDown);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(-3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(392, 37);
            this.label4.TabIndex = 159;
            this.label4.Text = "Please enter the setting to connect to the remote VMware Server. This should be t" +
    "he same information entered in the VMware vSphere Client program.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(-3, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 158;
            this.label3.Text = "Password:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(-3, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 157;
            this.label2.Text = "User name:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-3, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(99, 13);
            this.label1.TabIndex = 156;
            this.label1.Text = "IP address / Name:";
            // 
            // loginPanel
            // 
            this.loginPanel.Controls.Add(this.progressLabel);
            this.loginPanel.Controls.Add(this.pictureBox1);
            this.loginPanel.Location = new System.Drawing.Point(102, 126);
            this.loginPanel.Name = "loginPanel";
            this.loginPanel.Size = new System.Drawing.Size(545, 40);
            this.loginPanel.TabIndex = 161;
            this.loginPanel.Visible = false;
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.ForeColor = System.Drawing.Color.Navy;
            this.progressLabel.Location = new System.Drawing.Point(43, 12);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(124, 13);
            this.progressLabel.TabIndex = 1;
            this.progressLabel.Text = "Connecting to VMware...";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Inspector2Installer.Properties.Resources.ajax_loader;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(37, 36);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // errLabel
            // 
            this.errLabel.ForeColor = System.Drawing.Color.Red;
            this.errLabel.Location = new System.Drawing.Point(102, 126);
            this.errLabel.Name = "errLabel";
            this.errLabel.Size = new System.Drawing.Size(366, 260);
            this.errLabel.TabIndex = 160;
            this.errLabel.Text = "All fields are required.";
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // textboxPanel
            // 
            this.textboxPanel.Controls.Add(this.serverTextBox);
            this.textboxPanel.Controls.Add(this.userTextBox);
            this.textboxPanel.Controls.Add(this.pwdTextBox);
            this.textboxPanel.Location = new System.Drawing.Point(102, 40);
            this.textboxPanel.Name = "textboxPanel";
            this.textboxPanel.Size = new System.Drawing.Size(545, 83);
            this.textboxPanel.TabIndex = 162;
            // 
            // VmwareServerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.loginPanel);
            this.Controls.Add(this.errLabel);
            this.Controls.Add(this.textboxPanel);
            this.Name = "VmwareServerControl";
            this.Size = new System.Drawing.Size(692, 511);
            this.Load += new System.EventHandler(this.VmwareServerControl_Load);
            this.loginPanel.ResumeLayout(false);
            this.loginPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.textboxPanel.ResumeLayout(false);
            this.textboxPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
