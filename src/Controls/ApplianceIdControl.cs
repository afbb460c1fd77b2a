/*
 * Lists the appliances that SharedData.applianceList holds after sign-in and writes the chosen one
 * to SharedData.appliance. It also sets the install package and checksum for the virtualization
 * target. Leaving with Next is refused when the chosen ID equals an existing virtual machine name,
 * except in debug mode. OnFinish stores the automatic-update and update-channel choices in
 * SharedData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Inspector2Installer.GenericWizard;
using Inspector2Installer.caltero_na_ws;

namespace Inspector2Installer.Controls
{
   public partial class ApplianceIdControl : WizardScreen
   {
      /// <summary>
      /// Screen name for InitWizardScreen and EnableButton; CredentialsControl jumps here with
      /// ShowScreenByName("Appliance ID"), so both strings must stay equal.
      /// </summary>
      string sn = "Appliance ID";
      /// <summary>
      /// OnShow sets this to true so that the list is rebuilt on every show, which picks up a new
      /// sign-in; the SetControls call from OnNext leaves the list as it is.
      /// </summary>
      bool firstTime = true;

      public ApplianceIdControl()
      {
         InitializeComponent();

         InitWizardScreen(sn);
      }

      public override bool OnShow()
      {
         firstTime = true;

         wizardControl.EnableButton(sn);
         sectionLabel.Font = WizardScreen.boldFont;
         wizardControl.SetNextButtonText("Next >");

         SetControls();

         return base.OnShow();
      }

      public override bool OnNext()
      {
         // Passing true keeps the radio buttons as the user left them instead of resetting them
         // from SharedData.updateSite.
         SetControls(true);

         if (!screenCompleted)
         {
            return false;
         }

         //Validation
         if (!SharedData.debugMode)
         {
            // Compares each name exactly and case-sensitively with the trimmed ID; any match keeps
            // the wizard on this screen.
            foreach (String vm in SharedData.vms)
            {
               if (vm == SharedData.appliance.Id.Trim())
               {
                  MessageBox.Show("Selected Appliance ID is already the name of a Virtual Machine on this system." + Environment.NewLine + Environment.NewLine +
                     "If you manually remove the existing Virtual Machine, go back to the requirements screen and click 'Recheck Requirements' to register its removal."
                     , "Virtual Machine Already Exists", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  return false;
               }
            }
         }

         wizardControl.SetInstallScreen();
         return base.OnNext();
      }

      public void SetControls()
      {
         SetControls(false);
      }

      public void SetControls(bool forOnNext)
      {
         groupBox1.Enabled = true;

         if (!forOnNext)
         {
            if (SharedData.updateSite == "alpha")
            {
               alphaRadioButton.Checked = true;
            }
            else if (SharedData.updateSite == "beta")
            {
               betaRadioButton.Checked = true;
            }
            else
            {
               productionRadioButton.Checked = true;
            }
         }

         // The channel choice is only offered in debug mode or with showUpdateSites; otherwise
         // Production, or the stored site, stays selected.
         updateSitePanel.Visible = SharedData.debugMode || SharedData.showUpdateSites;

         if (firstTime) {
            try {
               firstTime = false;
               // Clearing first prevents duplicates on repeated shows. Because the designer sets
               // Sorted, items appear ordered by display text. With an empty list, setting
               // SelectedIndex to 0 throws, and the catch leaves nothing selected.
               listBox1.Items.Clear();

               foreach (Appliance a in SharedData.applianceList)
               {
                  string display = GetApplianceDisplayName(a);
                  listBox1.Items.Add(display);
               }

               listBox1.SelectedIndex = 0;
            }
            catch (Exception) {
            }
         }

         // Re-syncs SharedData.appliance and the package choice with the current selection on
         // every call, without waiting for a selection event.
         SetSelectedAppliance(true);
         // Complete only with an appliance chosen from the list.
         screenCompleted = listBox1.SelectedIndex >= 0;

         if (screenCompleted)
         {
            wizardControl.SetWizardButtons(true, true, true);
            SetImageIndex(0);
         }
         else
         {
            wizardControl.SetWizardButtons(true, true, true);
            SetImageIndex(-1);
         }
      }

      private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
      {
         SetSelectedAppliance(false);
      }

      /// <summary>
      /// List items are display strings, so the match accepts either the raw ID or the display name
      /// and stops at the first hit. With no selection nothing matches, and SharedData.appliance
      /// keeps its previous value. A target of "vmware" gets the OVA and the VMware checksum; any
      /// other value gets the Hyper-V zip.
      /// </summary>
      private void SetSelectedAppliance(bool forValidation)
      {
         string selText = listBox1.SelectedItem as string;

         foreach (Appliance a in SharedData.applianceList)
         {
            if (selText == a.Id || selText == GetApplianceDisplayName(a))
            {
               SharedData.appliance = a;
               break;
            }
         }

         if (SharedData.virtualizationTarget == "vmware")
         {
            SharedData.installPackage = "Inspector2-VMware.ova";
            SharedData.bundleChksum = SharedData.bundleChksumVmware;
         }
         else
         {
            SharedData.installPackage = "Inspector2-HyperV.zip";
            SharedData.bundleChksum = SharedData.bundleChksumHyperV;
         }
      }

      private void listBox1_KeyDown(object sender, KeyEventArgs e)
      {
      }

      /// <summary>
      /// With products, this returns e.g. "ABC (X, Y)" for ID "ABC" and products X and Y. With no
      /// products, or when the lookup throws, it returns the trimmed ID alone.
      /// </summary>
      public static string GetApplianceDisplayName(Appliance a)
      {
         try
         {
            List<string> products = MainForm.GetApplianceProducts(a);
            if (products.Count > 0)
            {
               return a.Id + " (" + String.Join(", ", products.ToArray()) + ")";
            }
         }
         catch
         {
         }

         return a.Id.Trim();
      }

      public override bool OnFinish()
      {
         SharedData.autoUpdate = updateCheckBox.Checked;

         // Only alpha and beta are stored by name; any other state is saved as "production".
         if (alphaRadioButton.Checked)
         {
            SharedData.updateSite = "alpha";
         }
         else if (betaRadioButton.Checked)
         {
            SharedData.updateSite = "beta";
         }
         else
         {
            SharedData.updateSite = "production";
         }

         SetImageIndex(0);
         sectionLabel.Font = WizardScreen.normalFont;

         return true;
      }
   }

   /// <summary>
   /// Orders appliances by Id with a culture-sensitive, case-sensitive comparison; if either side
   /// throws, for example on null, the pair counts as equal.
   /// </summary>
   class ApplianceComparer : IComparer<Appliance>
   {
      public int Compare(Appliance x, Appliance y)
      {
         try {
            if (x.Id != y.Id) return string.Compare(x.Id, y.Id);
         }
         catch {
         }

         return 0;
      }
   }
}
