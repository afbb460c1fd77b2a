/*
 * Chooses the external virtual switch the Hyper-V virtual machine joins: one of the switches the
 * requirements check gathered ("Name [Adapter]"), or a new external switch on a free physical
 * adapter. OnFinish stores the choice in SharedData.externalVirtualSwitch, and the adapter for a
 * new switch in SharedData.vsNewExternalSwitchNic (null for an existing switch); the install
 * creates the new switch under the name that stands before "[".
 */
using System;
using Inspector2Installer.GenericWizard;

namespace Inspector2Installer.Controls
{
    public partial class VsControl : WizardScreen
    {
        /// <summary>
        /// A wizard screen with two exclusive choices: pick a switch from existingComboBox, or give
        /// an adapter and a name for a new switch. Every radio, list and name change goes through
        /// choice_Changed to SetControls. SetControls enables only the controls of the chosen
        /// option, and enables Next only when that option is complete. OnFinish repeats the same
        /// test and writes both SharedData fields, so a later change of mind replaces the earlier
        /// choice.
        /// </summary>
        private String sn = "Virtual Switches";

        public VsControl()
        {
            InitializeComponent();
            InitWizardScreen(sn);
            errLabel.Text = "";
        }

        public override bool OnShow()
        {
            wizardControl.EnableButton(sn);
            sectionLabel.Font = boldFont;
            wizardControl.SetNextButtonText("Next >");

            // Both lists are rebuilt on every show, so they follow the current SharedData
            // contents. Adapters are added in physicalNicAvailable order, so an index in
            // nicComboBox is the same index in that list, and OnFinish relies on this.
            existingComboBox.Items.Clear();
            existingComboBox.Items.AddRange(SharedData.externalVirtualSwitches.ToArray());
            nicComboBox.Items.Clear();
            foreach (Nic n in SharedData.physicalNicAvailable)
            {
                nicComboBox.Items.Add(n.id + " (" + n.ip + ")");
            }

            if (existingComboBox.Items.Count > 0)
            {
                existingComboBox.SelectedIndex = 0;
            }
            else
            {
                // When there is no existing switch to pick, the new-switch option is selected for
                // the user.
                newRadioButton.Checked = true;
            }

            // The first adapter is pre-selected, so the new-switch option is complete as soon as
            // it is chosen, provided the name is not blank.
            if (nicComboBox.Items.Count > 0)
            {
                nicComboBox.SelectedIndex = 0;
            }

            SetControls();
            return base.OnShow();
        }

        public void SetControls()
        {
            if (wizardControl == null)
            {
                return;
            }

            existingComboBox.Enabled = existingRadioButton.Checked;
            nicComboBox.Enabled = newRadioButton.Checked;
            nameTextBox.Enabled = newRadioButton.Checked;

            if ((existingRadioButton.Checked && existingComboBox.SelectedIndex >= 0) ||
                (newRadioButton.Checked && nicComboBox.SelectedIndex >= 0 && nameTextBox.Text.Trim() != ""))
            {
                wizardControl.SetWizardButtons(true, true, true);
            }
            else
            {
                wizardControl.SetWizardButtons(true, false, true);
                SetImageIndex(-1);
            }
        }

        public override bool OnFinish()
        {
            errLabel.Text = "";

            if (existingRadioButton.Checked && existingComboBox.SelectedIndex >= 0)
            {
                SharedData.externalVirtualSwitch = existingComboBox.Text;
                SharedData.vsNewExternalSwitchNic = null;
            }
            else if (newRadioButton.Checked && nicComboBox.SelectedIndex >= 0 && nameTextBox.Text.Trim() != "")
            {
                Nic nic = SharedData.physicalNicAvailable[nicComboBox.SelectedIndex];
                // For example, the name "Inspector External" with adapter id "eth0" gives
                // "Inspector External [eth0]", the same "Name [Adapter]" form as the existing
                // entries.
                SharedData.externalVirtualSwitch = nameTextBox.Text.Trim() + " [" + nic.id + "]";
                SharedData.vsNewExternalSwitchNic = nic;
            }
            else
            {
                errLabel.Text = "Please choose an external virtual switch, or an adapter and a name for a new one.";
                SetImageIndex(-1);
                return false;
            }

            SetImageIndex(0);
            sectionLabel.Font = normalFont;
            return true;
        }

        private void choice_Changed(object sender, EventArgs e)
        {
            SetControls();
        }
    }
}
