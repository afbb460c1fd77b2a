/*
 * Chooses the folder where the Hyper-V virtual machine is extracted and created. The folder box
 * starts from SharedData.installDir (its default, -installdir or -devmode) and Browse opens a
 * folder picker. OnFinish accepts a folder that exists and has SharedData.reqDiskLinux GB free on
 * its drive, and stores it in SharedData.installDir.
 */
using System;
using System.IO;
using Inspector2Installer.GenericWizard;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace Inspector2Installer.Controls
{
    public partial class InstallFolderControl : WizardScreen
    {
        /// <summary>
        /// A wizard screen whose Next button stays disabled while the folder box is blank. Every
        /// edit, whether typed or set by Browse, goes through TextChanged to SetControls. OnShow
        /// fills the box from SharedData.installDir only when the box is empty, so a folder entered
        /// earlier is kept when the user goes Back and returns. OnFinish checks the folder and its
        /// drive before it writes SharedData.installDir; a false return keeps the wizard on this
        /// screen and shows the reason in red.
        /// </summary>
        private String sn = "Install Folder";

        public InstallFolderControl()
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

            if (folderTextBox.Text == "")
            {
                folderTextBox.Text = SharedData.installDir;
            }

            SetControls();
            return base.OnShow();
        }

        /// <summary>
        /// Returns early while wizardControl is null. Otherwise Next is enabled only when the box
        /// holds non-blank text, and a blank box also clears the screen's image.
        /// </summary>
        public void SetControls()
        {
            if (wizardControl == null)
            {
                return;
            }

            if (folderTextBox.Text.Trim() != "")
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
            string folder = folderTextBox.Text.Trim();

            if (!Directory.Exists(folder))
            {
                errLabel.Text = "The install folder " + folder + " does not exist.";
                SetImageIndex(-1);
                return false;
            }

            // Gets the free space on the drive at the folder's root, in GB of 2^30 bytes; for
            // example, 32212254720 bytes free gives 30.0. GetFullPath turns a relative entry into
            // an absolute path so that GetPathRoot can return a drive root.
            double freeGb = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(folder))).AvailableFreeSpace / 1073741824.0;
            if (freeGb < SharedData.reqDiskLinux)
            {
                errLabel.Text = "The install folder's drive has " + Math.Round(freeGb, 2) + " GB free; " + SharedData.reqDiskLinux + " GB are required.";
                SetImageIndex(-1);
                return false;
            }

            SharedData.installDir = folder;
            SetImageIndex(0);
            sectionLabel.Font = normalFont;
            return true;
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            CommonOpenFileDialog dialog = new CommonOpenFileDialog();
            // The picker opens at whatever the box holds, and a cancelled dialog leaves the box
            // unchanged.
            dialog.InitialDirectory = folderTextBox.Text;
            dialog.IsFolderPicker = true;

            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                folderTextBox.Text = dialog.FileName;
            }
        }

        private void folderTextBox_TextChanged(object sender, EventArgs e)
        {
            SetControls();
        }
    }
}
