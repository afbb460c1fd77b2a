/*
 * Lets the user choose the deployment target with three radio buttons, Hyper-V (checked by
 * default), VMware or manual configuration. Each change writes "hyperv", "vmware" or "custom" into
 * SharedData.virtualizationTarget and then calls wizardControl.SetForTarget. OnShow enables this
 * screen's button and sets the wizard buttons through SetControls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Management.Automation;

namespace Inspector2Installer.Controls
{
    public partial class TargetControl : Inspector2Installer.GenericWizard.WizardScreen
    {
        public TargetControl()
        {
            InitializeComponent();

            InitWizardScreen(sn);
        }

        string sn = "Install Target";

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
            bool installValid = true;

            if (installValid)
            {
                // The first argument is false here, while the other screens pass true for it.
                wizardControl.SetWizardButtons(false, true, true);
                SetImageIndex(0);
            }
            else
            {
                wizardControl.SetWizardButtons(false, false, true);
                SetImageIndex(-1);
            }
        }

        /// <summary>
        /// The handler does not read Checked, so it also runs when this button is unchecked, and
        /// whichever handler runs last sets the target.
        /// </summary>
        private void hvRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            SharedData.virtualizationTarget = "hyperv";
			wizardControl.SetForTarget();
        }

        private void vmwRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            SharedData.virtualizationTarget = "vmware";
			wizardControl.SetForTarget();
        }

        private void testLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        private void customRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            SharedData.virtualizationTarget = "custom";
			wizardControl.SetForTarget();
        }
    }
}
