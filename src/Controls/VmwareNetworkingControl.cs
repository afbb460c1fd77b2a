/*
 * Lets the user pick an external port group from the connected host. A refresh click starts the
 * background worker, which runs PowerShell queries, refills the shared NIC and port-group lists
 * and records any error in bgwErr. On completion SetControls rebuilds the drop-down from those
 * shared lists, stores the chosen group and sets the wizard buttons. OnFinish passes only when the
 * last refresh left bgwErr empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Inspector2Installer.GenericWizard;

namespace Inspector2Installer.Controls
{
    public partial class VmwareNetworkingControl : WizardScreen
    {
        string sn = "VMware Network Settings";
        /// <summary>
        /// Holds the last background error message; an empty string means the last refresh
        /// succeeded.
        /// </summary>
        string bgwErr = "";

        public VmwareNetworkingControl()
        {
            InitializeComponent();
            InitWizardScreen(sn);

            // Clears the designer's placeholder text so no error shows before the first refresh.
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
            // SetControls runs from OnShow and from the worker's completion, and every later step
            // calls into the wizard, so it returns early when none is attached.
            if (wizardControl == null) return;

            bool verified = true;

            pgComboBox.Items.Clear();
            foreach (string s in SharedData.vmwarePortGroupsWithNics)
            {
                pgComboBox.Items.Add(s);
            }
            // The first port group is preselected and, when the list is non-empty, written
            // straight to SharedData, so a valid choice exists even if the user never opens the
            // list.
            if (pgComboBox.Items.Count > 0) pgComboBox.SelectedIndex = 0;
           

            if (pgComboBox.Items.Count < 1) verified = false;

            if (verified)
            {
                SharedData.vmwareSelectedPortGroupExternal = pgComboBox.Items[pgComboBox.SelectedIndex].ToString();
                
                wizardControl.SetWizardButtons(true, true, true);
            }
            else
            {
                // The two button calls differ only in their second flag, which is false when no
                // port group is listed.
                wizardControl.SetWizardButtons(true, false, true);
            }
        }

        public override bool OnFinish()
        {
            // Succeeds only when the most recent refresh finished without an error.
            if (bgwErr == "")
            {
                SetImageIndex(0); // green check mark
                sectionLabel.Font = normalFont;

                return true;
            }

            SetImageIndex(-1);  // red x

            return false;
        }

        private void refreshLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // it the bgw is busy, ignore the button click
            if (bgw.IsBusy) return;

            wizardControl.SetBackButtonAppearance(true, false);
            wizardControl.SetNextButtonAppearance(true, false);
            errLabel.Text = "";
            progressLabel.Text = "Connecting to VMware...";
            bgwErr = "";

            refreshLinkLabel.Enabled = false;
            loginPanel.Visible = true;
            bgw.RunWorkerAsync();
        }

        /// <summary>
        /// Wraps a value as a PowerShell single-quoted literal, doubling the straight and curly
        /// single quotes that would end it; for example O'Hara becomes 'O''Hara', and null becomes
        /// ''.
        /// </summary>
        private static string PsQuote(string value)
        {
            string s = value ?? "";
            s = s.Replace("'", "''").Replace("\u2018", "\u2018\u2018").Replace("\u2019", "\u2019\u2019");
            return "'" + s + "'";
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string server = PsQuote(SharedData.vmwareServer);
                List<PsCmd> cmds = new List<PsCmd>();
                Util.AddPowershellConnectCommands(cmds);
                cmds.Add(new PsCmd("Get-View -Server " + server + " -ViewType HostSystem | %{$_.Config.Network.Pnic | Select Device} | out-string", "Getting Physical NICs..."));
                cmds.Add(new PsCmd("Get-VirtualPortGroup -Server " + server + " | where {$_.VirtualSwitch.nic.Count -gt 0 -and $_.Name -ne 'Management Network'}  | select name | out-string", "Getting Port Groups..."));

                // list of all port groups
                cmds.Add(new PsCmd("Get-VirtualPortGroup -Server " + server + " | select name | out-string", "Getting Port Groups..."));

                // Indices 3 to 5 below must be the three queries added here, so this relies on the
                // connect step adding exactly three commands. Each loop skips the first two result
                // lines.
                PowerShellUtil.RunCommands(cmds, bgw);

                // Clearing only after the commands return means a failed connection throws past
                // this point and leaves the earlier lists intact.
                SharedData.vmwarePhysicalNics.Clear();
                SharedData.vmwarePortGroups.Clear();
                SharedData.vmwarePortGroupsWithNics.Clear();

                // list of physical NICS
                for (int i = 2; i < cmds[3].results.Count; i++)
                {
                    SharedData.vmwarePhysicalNics.Add(cmds[3].results[i].Trim());
                }

                // list of port groups with physical nics are possible candidates
                for (int i = 2; i < cmds[4].results.Count; i++)
                {
                    SharedData.vmwarePortGroupsWithNics.Add(cmds[4].results[i].Trim());
                }

                // list of all port groups
                for (int i = 2; i < cmds[5].results.Count; i++)
                {
                    SharedData.vmwarePortGroups.Add(cmds[5].results[i].Trim());
                }
                
            }
            catch (Exception x)
            {
                // Errors are stored, not rethrown, so the completion handler can show them and
                // OnFinish can fail.
                bgwErr = x.Message.Trim();
            }
        }

        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // A null UserState throws here and the catch ignores it, leaving the previous text
                // shown.
                progressLabel.Text = e.UserState.ToString();
            }
            catch { }
        }

        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            wizardControl.SetBackButtonAppearance(true, true);

            errLabel.Text = bgwErr;
            // Repopulates the drop-down from the lists the worker just refilled and resets the
            // Next state.
            SetControls();

            refreshLinkLabel.Enabled = true;
            loginPanel.Visible = false;
        }

        private void pgComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the shared selection in step with the user's choice.
            SharedData.vmwareSelectedPortGroupExternal = pgComboBox.Items[pgComboBox.SelectedIndex].ToString();
        }
    }
}
