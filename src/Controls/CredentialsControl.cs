/*
 * Signs in to the account's web service and fills SharedData.applianceList with the unactivated
 * appliances flagged IsInspector2. OnFinish starts the call on a BackgroundWorker and pumps
 * messages until it ends. The completion handler then writes any problem to errLabel, and an empty
 * errLabel is the only success signal OnFinish reads. TLS 1.2 is forced for the call and the
 * previous process-wide setting is restored afterwards. Pressing Enter in the password box runs
 * the same sign-in and jumps to the Appliance ID screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Inspector2Installer.GenericWizard;
using Inspector2Installer.caltero_na_ws;
using System.Net;
using System.Threading;

namespace Inspector2Installer.Controls
{
   public partial class CredentialsControl : WizardScreen
   {
      string sn = "Network Detective Credentials";

      /// <summary>
      /// Captured when the screen is built so that the completion handler can restore the
      /// process-wide protocol after the worker forces TLS 1.2.
      /// </summary>
      SecurityProtocolType defSecurityProtocol = ServicePointManager.SecurityProtocol;

      /// <summary>
      /// The worker reads these copies instead of the text boxes; bgwErr carries an exception
      /// message back, and "" means the call succeeded.
      /// </summary>
      private string user = "";
      private string pwd = "";
      private string bgwErr = "";

      public CredentialsControl()
      {
         InitializeComponent();

         InitWizardScreen(sn, "Network Detective Credentials");
         errLabel.Text = "";
         e100Label.Visible = false;

         // The prefix test is case-sensitive and rewrites only a leading "http:" into "https:".
         if (SharedData.ws.Url.StartsWith("http:"))
         {
            SharedData.ws.Url = SharedData.ws.Url.Replace("http:", "https:");
         }

         if (SharedData.debugMode)
         {
            userTextBox.Text = "testuser";
            pwdTextBox.Text = "<password>";
         }
      }

      public override bool OnFinish()
      {
         // Back and Next stay disabled while the login runs, so the user cannot leave or start it
         // twice.
         wizardControl.SetBackButtonAppearance(true, false);
         wizardControl.SetNextButtonAppearance(true, false);

         SharedData.applianceList.Clear();
         DoLogin();
         // IsBusy only turns false once the completion is dispatched on the UI thread, so pumping
         // messages here lets bgw_RunWorkerCompleted set errLabel before it is read below.
         while (bgw.IsBusy)
         {
            Application.DoEvents();
         }

         wizardControl.SetBackButtonAppearance(true, true);
         wizardControl.SetNextButtonAppearance(true, true);

         // errLabel ends up empty only when the call raised no error and returned at least one
         // matching appliance.
         if (errLabel.Text == "")
         {
            SetImageIndex(0);
            sectionLabel.Font = WizardScreen.normalFont;
            return true;
         }
         else
         {
            SetImageIndex(-1);
            return false;
         }
      }

      public override bool OnShow()
      {
         wizardControl.EnableButton(sn);
         sectionLabel.Font = WizardScreen.boldFont;
         wizardControl.SetNextButtonText("Next >");

         SetControls();

         userTextBox.Focus();

         return base.OnShow();
      }

      public override bool OnNext()
      {
         SetControls();

         if (!screenCompleted)
         {
            return false;
         }

         return base.OnNext();
      }

      public void SetControls()
      {
         // Returns until a wizard control is attached, since TextChanged can fire from text set in
         // the constructor.
         if (wizardControl == null)
         {
            return;
         }

         // The screen counts as complete when both fields are filled or an earlier login already
         // loaded appliances; the entered credentials are then copied to SharedData.
         screenCompleted = false;

         if (userTextBox.Text != "" &&
            pwdTextBox.Text != "")
         {
            screenCompleted = true;
         }

         if (SharedData.applianceList.Count > 0)
         {
            screenCompleted = true;
         }

         if (screenCompleted)
         {
            SharedData.ndUser = userTextBox.Text;
            SharedData.ndPwd = pwdTextBox.Text;

            wizardControl.SetWizardButtons(true, true, true);
         }
         else
         {
            wizardControl.SetWizardButtons(true, false, true);
         }
      }

      private void checkBox1_CheckedChanged(object sender, EventArgs e)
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

      private void DoLogin()
      {
         // Writing trimmed text back fires TextChanged and re-runs SetControls before the login
         // starts.
         userTextBox.Text = userTextBox.Text.Trim();
         pwdTextBox.Text = pwdTextBox.Text.Trim();

         loginPanel.Visible = true;
         errLabel.Visible = false;

         // Replaces the list that OnFinish cleared; the worker appends to this new instance.
         SharedData.applianceList = new List<Appliance>();

         user = userTextBox.Text.Trim();
         pwd = pwdTextBox.Text.Trim();

         bgw.RunWorkerAsync();
      }

      private void bgw_DoWork(object sender, DoWorkEventArgs e)
      {
         Thread.Sleep(500);

         bgwErr = "";

         try
         {
            // Applies process-wide until bgw_RunWorkerCompleted restores defSecurityProtocol.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            string userCipher = Util.GetCipher(user);
            Appliance[] appliances = SharedData.ws.GetUnactivatedApplianceIds(user, pwd);
            List<Appliance> sortedList = new List<Appliance>(appliances);

            ApplianceComparer comparer = new ApplianceComparer();
            // Sorting by Id happens before filtering, so the kept appliances stay in ID order.
            sortedList.Sort(comparer);

            foreach (Appliance a in sortedList)
            {
               // Each entry has its own try, so an entry that throws is skipped without losing the
               // rest. Trimming the Id changes the same object already added to the list.
               try {
               if (a.IsInspector2)
               {
                  SharedData.applianceList.Add(a);
                  a.Id = a.Id.Trim();
               }
               }
               catch {
               }
            }
         }
         catch (Exception ex)
         {
            // Every failure, authentication included, reaches the UI only as this message text.
            bgwErr = ex.Message;
         }
      }

      private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         ServicePointManager.SecurityProtocol = defSecurityProtocol;

         loginPanel.Visible = false;
         errLabel.Visible = true;

         if (bgwErr != "")
         {
            // A message containing "Authentication Failed" is replaced by a short notice; any
            // other message is shown as it is.
            if (bgwErr.Contains("Authentication Failed"))
            {
               errLabel.Text = "Invalid login and password.";
            }
            else
            {
               errLabel.Text = bgwErr;

               // On an HTTP 417 while Expect100Continue is on, the user may switch it off for the
               // rest of this run; e100Label then shows it is off, and the login must be retried
               // by hand.
               if (bgwErr.Contains("status 417") && ServicePointManager.Expect100Continue)
               {
                  if (MessageBox.Show("HTTP status 417 might be fixed by disabling the Expect 100-Continue option. This will only affect this program during the current run." +
                     Environment.NewLine + Environment.NewLine + "Disable Expect 100-Continue now?", "Expect 100-Continue Option", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                     ServicePointManager.Expect100Continue = false;
                     e100Label.Visible = true;
                  }
               }
            }
         }
         else
         {
            errLabel.Text = "";
            // A successful call with no matching appliances still sets errLabel, so OnFinish
            // returns false.
            if (SharedData.applianceList == null || SharedData.applianceList.Count < 1)
            {
               errLabel.Text = "No available Appliance IDs are associated with this account.";
            }
         }

         // A now-filled applianceList marks the screen complete and enables Next.
         SetControls();
      }

      private void pwdTextBox_KeyDown(object sender, KeyEventArgs e)
      {
         // On Enter, both fields must be non-blank and no login may be running; after a successful
         // OnFinish the wizard goes straight to the "Appliance ID" screen.
         if (e.KeyCode == Keys.Return)
         {
            if (userTextBox.Text.Trim() != "" &&
                pwdTextBox.Text.Trim() != "")
            {
               if (bgw.IsBusy)
               {
                  return;
               }

               if (OnFinish())
               {
                  wizardControl.ShowScreenByName("Appliance ID");
               }
            }
         }
      }
   }
}
