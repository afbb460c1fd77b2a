/*
 * Runs the install on an appliance the user made by hand, at the address the Configure VM screen
 * stored in SharedData.vmIp. It is the Hyper-V install without the virtual machine steps: the same
 * task grid, spinner, log link, Resume button and success dialog, with the four SSH tasks run by
 * InstallHelper on a BackgroundWorker. Resume runs the chain again and skips the tasks already
 * marked "yes".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Inspector2Installer.Controls
{
    public class InstallCustomControl : GenericWizard.WizardScreen
    {
        private string sn = "Install (Custom)";

        InstallHelper ih;
        SshConnection ssh = null;

        DataGridViewCellStyle greenStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle redStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle blueStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle greenStyle2 = new DataGridViewCellStyle();

        List<Task> tasks = new List<Task>();

        bool installSuccess = false;

        private Panel panel1;
        private Button resumeButton;
        private LinkLabel logLinkLabel;
        private Panel panel2;
        private Label label1;
        private Label appIdLlabel;
        private PictureBox currentPictureBox;
        private DataGridView dgv;
        private DataGridViewTextBoxColumn CheckColumn;
        private DataGridViewTextBoxColumn TaskColumn;
        private DataGridViewTextBoxColumn NotesColumn;
        private BackgroundWorker bgw;
        private IContainer components = null;

        public InstallCustomControl()
        {
            InitializeComponent();

            InitWizardScreen(sn, "Install");

            greenStyle.ForeColor = Color.DarkGreen;
            greenStyle.Font = new Font("Wingdings", (float)20);
            greenStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            greenStyle2.ForeColor = Color.DarkGreen;
            greenStyle2.Font = new Font("Arial", (float)20);
            greenStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;

            redStyle.ForeColor = Color.DarkRed;
            redStyle.Font = new Font("Wingdings", (float)20);
            redStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            blueStyle.ForeColor = Color.DarkBlue;
            blueStyle.Font = new Font("Microsoft Sans Serif", (float)11);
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

            return base.OnShow();
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Each step needs the one before it; a failure leaves installSuccess false and
            // bgw_RunWorkerCompleted offers Resume.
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
        private void DoInstall()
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
            // Task states are kept, so the rerun skips the tasks already done.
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
            this.Name = "InstallCustomControl";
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
