/*
 * Hosts an ordered list of WizardScreen controls in one panel, each with a matching label in the
 * left-hand list, and moves between them on Back, Next, Finish and Cancel. All navigation goes
 * through ShowScreenByIndex. It hides every screen, then shows the requested one, or keeps walking
 * in the current direction past screens that are not options, are marked skip, or refuse OnShow.
 * Screens pass values to each other, and steer navigation with one-shot jump targets, through a
 * locked string-keyed dictionary. SetForTarget switches whole groups of screens in or out by name
 * for the chosen virtualization target. Screens must be added with AddScreen before
 * ShowFirstScreen or OnNext is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.ComponentModel;
using System.Net;
using System.Net.Http;

namespace Inspector2Installer.GenericWizard
{
	public partial class GenericWizardControl : UserControl
    {
        public event EventHandler OnCancel;
        public event EventHandler OnFinish;
        public event EventHandler OnStatusCancel;
        public Inspector2Installer.Controls.InitializingControl initializingControl;

        /// <summary>
        /// Screens in wizard order; ShowScreenByIndex, NextScreenIndex and BackScreenIndex all
        /// refer to positions in this list.
        /// </summary>
        private List<WizardScreen> screens = new List<WizardScreen>();
        private List<Label> sideLabels = new List<Label>();
        /// <summary>
        /// Direction of the latest move, read by ShowScreenByIndex to decide which neighbour to try
        /// when a screen is passed over; being static, it is shared by every instance of this
        /// control.
        /// </summary>
        private static bool movingBackwards = false;
        /// <summary>
        /// Index of the displayed screen, -1 until one has been shown.
        /// </summary>
        private int screenIndex = -1;
        /// <summary>
        /// Values passed between screens; every access goes through a lock on the dictionary
        /// itself.
        /// </summary>
        private Dictionary<string, object> sharedData = new Dictionary<string, object>();
        private Color menuSelectedColor = ColorTranslator.FromHtml("#e0ffff");

        private string installProgramName = "";
        private string updatePageText = "";
        private string urlBase = "";
        private string downloadedInstaller = "";      

        public GenericWizardControl()
        {
            InitializeComponent();
            // Starts with no shared data and no screens, so screens are always added after
            // construction.
            ResetAll();
            updatePanel.Visible = false;
            downloadProgressBar.Visible = false;
            launchButton.Visible = false;

            // Fills the screen panel; ShowInitializingControl brings it in front of whatever
            // screen is showing, or hides it.
            initializingControl = new Inspector2Installer.Controls.InitializingControl();
            initializingControl.Dock = DockStyle.Fill;

            wizardPanel.Controls.Add(initializingControl);

            wizardPanel.Visible = true;

            urlBase = Properties.Settings.Default.DownloadSite + "download/NetworkDetectiveApplianceSetup";
            installProgramName = "NetworkDetectiveApplianceSetup.exe";            
        }

        public void ShowInitializingControl(bool show)
        {
            initializingControl.Visible = show;

            // Hiding only changes visibility and leaves the z-order alone, so showing it again
            // needs BringToFront to cover the screen brought forward last.
            if (show)
            {
                initializingControl.BringToFront();
            }
        }

        public void ResetAll()
        {
            // Clears the shared values as well as the screens, so a fresh run does not see keys
            // such as NextScreenIndex left from the previous one.
            sharedData.Clear();
            RemoveAllScreens();
        }

        public void RemoveAllScreens()
        {
            // The screen controls are taken off the wizard panel and their labels off the side
            // panel.
            foreach (WizardScreen ws in screens)
            {
                wizardPanel.Controls.Remove(ws);
                screensPanel.Controls.Remove(ws.sectionLabel);
            }
            screens.Clear();
            sideLabels.Clear();
            // Back to the no-screen state, so the next OnNext starts at index 0.
            screenIndex = -1;
        }

        public void RemoveAllScreensButFirst()
        {
            try
            {
                // Removes screens from index 1 onward from the panel, then from the list; any
                // exception along the way is swallowed, so the call never throws.
                for (int i = 1; i < screens.Count; ++i)
                    wizardPanel.Controls.Remove(screens[i]);

                screens.RemoveRange(1, screens.Count - 1);
                if (sideLabels != null && sideLabels.Count > 0)
                    sideLabels.RemoveRange(1, screens.Count - 1);
            }
            catch
            {
            }
        }

        public string AddScreen(WizardScreen screen)
        {
            // The name is the key for ShowScreenByName and SetScreenAsOption, so InitWizardScreen
            // must have run before a screen is added.
            if (String.IsNullOrEmpty(screen.screenName))
                return "Screen name cannot be null or empty.";

            try
            {
                // Back-reference the screen uses to call into the wizard, for example
                // SetActiveScreen from Button_Click.
                screen.wizardControl = this;

                this.screens.Add(screen);

                this.wizardPanel.Controls.Add(screen);
                // The label joins the side list in the order screens are added; ReverseButtons can
                // flip that order.
                screensPanel.Controls.Add(screen.sectionLabel);
                screen.Visible = true;
                // -1 clears any image and resets the label text to the side title with a short
                // indent.
                screen.SetImageIndex(-1);

                screen.sectionLabel.ImageList = imageList1;
            }
            catch
            {
            }

            // Exceptions above are swallowed, so an empty result only means the name check passed.
            return "";
        }

        public string OnNext()
        {            
            movingBackwards = false;
            // Before any screen has been shown, Next acts on the first screen.
            if (screenIndex < 0)
                screenIndex = 0;

            WizardScreen screen = screens[screenIndex];


            // The screen validates its input first; a false keeps the wizard where it is and
            // returns error text.
            if (!screen.OnNext())
                return "Screen Invalid";

            // OnFinish lets the screen commit its work; a false also stays on the screen but
            // returns an empty string.
            if (!screen.OnFinish())
            {
                return "";
            }

            int next = screenIndex + 1;

            // A screen can store NextScreenIndex to jump instead of stepping by one. The value is
            // used once, and the current index is saved as BackScreenIndex so Back returns here.
            // On screen 2 with NextScreenIndex 5, screen 5 is shown, and Back then goes to 2
            // rather than 4.
            object obj = GetSharedData("NextScreenIndex");

            if (obj != null)
            {
                next = (int)obj;
                RemoveSharedData("NextScreenIndex");
                SetSharedData("BackScreenIndex", screenIndex);               
            }

            return ShowScreenByIndex(next);
        }

        public string OnBack()
        {
            // Set before ShowScreenByIndex, so screens that are passed over are skipped toward the
            // start.
            movingBackwards = true;

            WizardScreen screen = screens[screenIndex];

            // The screen may veto leaving, in which case it stays current.
            if (!screen.OnBack())
                return "Screen Invalid";

            // The screen being left loses its image, disables its side label and returns to the
            // normal font, so the side list marks only screens reached going forward.
            screen.SetImageIndex(-1);
            screen.sectionLabel.Enabled = false;
            screen.sectionLabel.Font = WizardScreen.normalFont;

            int back = screenIndex - 1;

            // A BackScreenIndex left by a jump in OnNext overrides stepping back by one, and is
            // used only once.
            object obj = GetSharedData("BackScreenIndex");

            if (obj != null)
            {
                back = (int)obj;
                RemoveSharedData("BackScreenIndex");
            }

            return ShowScreenByIndex(back);
        }

        public void HideAllScreens()
        {
            foreach (WizardScreen ws in screens)
            {                
                // Clears the highlight on every side label; ShowScreenByIndex then colours the
                // screen it settles on.
                ws.sectionLabel.BackColor = Color.White;
                ws.Visible = false;
            }
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            OnBack();            
        }

        public void EnableButton(string name)
        {
            foreach (WizardScreen ws in screens)
            {
                // Matches case-sensitively, unlike ShowScreenByName, and enables only the first
                // match.
                if (ws.screenName == name)
                {
                    ws.sectionLabel.Enabled = true;
                    break;
                }
            }
        }

        public void DisableAllButtons()
        {
            foreach (WizardScreen ws in screens)
            {
                ws.sectionLabel.Enabled = false;
            }
        }

        public void SetWizardButtons(bool back, bool next, bool cancel)
        {
            backButton.Enabled = back;
            nextButton.Enabled = next;
            cancelButton.Enabled = cancel;
        }

        public void ReverseButtons()
        {
            // Walking from the last control to the first and sending each label to the back
            // reverses the labels' order in the collection: A, B, C becomes C, B, A. Docked labels
            // stack by that order, so the side list is flipped. The update panel is not a Label
            // and keeps its place.
            for (int i = screensPanel.Controls.Count - 1; i >= 0; --i)
            {
                Control c = screensPanel.Controls[i];
                if (c is Label)
                {
                    c.SendToBack();
                }
            }
        }


        public string ShowFirstScreen()
        {
            if (screens.Count < 1)
                return "No screens loaded.";

            // Errors from showing the screen are not passed on; only an empty list is reported.
            ShowScreenByIndex(0);

            return "";
        }

        public string ShowScreenByIndex(int index)
        {
            try
            {
                // Runs on every call, including each recursive call made while passing over
                // screens.
                HideAllScreens();

                // An index outside the list throws, and the catch returns the message; this is
                // where a walk past either end stops.
                WizardScreen screen = screens[index];

                // A screen that is not an option is passed over in the direction of travel,
                // without calling its OnShow or OnFinish. The recursive result is dropped and an
                // empty string returned.
                if (!screen.isOption)
                {
                    if (movingBackwards)
                    {
                        ShowScreenByIndex(index - 1);
                    }
                    else
                    {
                        ShowScreenByIndex(index + 1);
                    }

                    return "";
                }

                // Marked as reached and highlighted before OnShow, so a screen passed over below
                // still counts as touched.
                screen.touched = true;
                screen.sectionLabel.BackColor = menuSelectedColor;

                // A skip flag or a false from OnShow passes the screen over. Going back, it only
                // returns to the normal font. Going forward, its OnFinish runs first, and a false
                // there ends the walk.
                if (screen.skip || !screen.OnShow())
                {
                    if (movingBackwards)
                    {
                        screen.sectionLabel.Font = WizardScreen.normalFont;
                        ShowScreenByIndex(index - 1);
                    }
                    else
                    {
                        if (!screen.OnFinish())
                        {
                            return "";
                        }

                        ShowScreenByIndex(index + 1);
                    }
                    return "";
                }



                // Reached only for the screen actually displayed, so screens that are passed over
                // never become the current index.
                topLabel.Text = screen.screenTitle;

                screen.Visible = true;
                screen.BringToFront();
                screen.Focus();                
                screenIndex = index;


                SetControls();
                this.Invalidate();
                this.Parent.Invalidate();
            }
            catch (Exception ex)
            {
                // Errors, such as an index past either end, come back as text rather than being
                // thrown.
                return ex.Message;
            }

            return "";
        }

        public string ShowScreenByName(string screenName)
        {
            try
            {
                int i = 0;
                foreach (WizardScreen ws in screens)
                {
                    // Case-insensitive; the first screen with a matching name wins.
                    if (ws.screenName.ToLower() == screenName.ToLower())
                        return ShowScreenByIndex(i);

                    ++i;
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            // Reached only when no screen name matched.
            return "Screen name does not exist.";
        }

        private void SetControls()
        {           
        }

        public void ShowCancelButton(bool show)
        {
            // Buttons are laid out leftward from the Cancel position in steps of 81 pixels. With
            // Cancel at x 832, showing it puts Next at 751 and Back at 670; hiding it moves Next
            // to 832 and Back to 751. The visibility checks stop repeated calls from shifting the
            // buttons again.
            if (show && !cancelButton.Visible)
            {
                cancelButton.Visible = true;

                Point point = cancelButton.Location;
                Point nextPoint = new Point(point.X - 81, point.Y);
                nextButton.Location = nextPoint;
                Point backPoint = new Point(nextPoint.X - 81, nextPoint.Y);
                backButton.Location = backPoint;
            }
            else if (!show && cancelButton.Visible)
            {
                cancelButton.Visible = false;

                Point point = cancelButton.Location;
                nextButton.Location = point;
                Point backPoint = new Point(point.X - 81, point.Y);
                backButton.Location = backPoint;
            }
        }

        public Button GetBackButton()
        {
            return backButton;
        }

        public Button GetNextButton()
        {
            return nextButton;
        }

        public Button GetCancelButton()
        {
            return cancelButton;
        }

        public void SetBackButtonText(string text)
        {
            backButton.Text = text;
        }

        public void SetBackButtonAppearance(bool visible, bool enabled)
        {
            backButton.Visible = visible;
            backButton.Enabled = enabled;
        }

        public void SetNextButtonText(string text)
        {
            nextButton.Text = text;
        }

        public void SetNextButtonAppearance(bool visible, bool enabled)
        {
            nextButton.Visible = visible;
            nextButton.Enabled = enabled;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            OnCancel.Invoke(sender, e);
        }

        public void SetSharedData(string key, object obj)
        {
            // Adds or overwrites, so a key holds only its latest value.
            lock (sharedData)
            {
                if (sharedData.ContainsKey(key))
                    sharedData[key] = obj;
                else
                    sharedData.Add(key, obj);
            }
        }

        /// <summary>
        /// Returns null for a missing key, so a stored null cannot be told apart from an absent
        /// one.
        /// </summary>
        public object GetSharedData(string key)
        {
            lock (sharedData)
            {
                if (sharedData.ContainsKey(key))
                    return sharedData[key];
            }

            return null;
        }

        /// <summary>
        /// Missing keys are ignored; the return value is always null.
        /// </summary>
        public object RemoveSharedData(string key)
        {
            lock (sharedData)
            {
                if (sharedData.ContainsKey(key))
                {
                    sharedData.Remove(key);

                }
            }

            return null;
        }

        private void cancelDropDownButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from the handler, or from having no handler attached, is
                // swallowed.
                OnStatusCancel.Invoke(sender, e);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cancel is left untouched, so the user can still cancel while the screens, Back and Next
        /// are disabled.
        /// </summary>
        public void EnableWizardControls(bool enable)
        {
            wizardPanel.Enabled = enable;
            backButton.Enabled = enable;
            nextButton.Enabled = enable;            
        }

        public void OnStart()
        {
            // Each screen not marked skip gets OnStart in wizard order; the results are ignored.
            for (int i = 0; i < screens.Count; ++i)
            {
                WizardScreen screen = screens[i];

                if (screen.skip)
                    continue;

                screen.OnStart();
            }
        }

        private void startOverButton_Click(object sender, EventArgs e)
        {
            // Starting over walks forward, so screens passed over are skipped toward the end.
            movingBackwards = false;
            ShowScreenByIndex(0);
        }

        public void ShowLastScreen()
        {
            ShowScreenByIndex(screens.Count - 1);
            // Back stays visible but disabled, so the last screen cannot be left backwards.
            SetBackButtonAppearance(true, false);
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            // The Next button doubles as Finish, told apart by its text. Every screen not marked
            // skip must accept OnFinish, then the current screen must accept OnNext. Only then is
            // OnFinish raised to the host; any refusal leaves the wizard on the current screen.
            if (nextButton.Text == "Finish")
            {
                foreach (WizardScreen screen in screens)
                {
                    if (screen.skip)
                        continue;

                    if (!screen.OnFinish())
                    {
                        return;
                    }
                }

                WizardScreen s = screens[screenIndex];
                if (!s.OnNext())
                    return;

                OnFinish.Invoke(sender, e);
            }
            else
                OnNext();
        }

        public void SetActiveScreen(WizardScreen ws)
        {
            int i = 0;

            foreach (WizardScreen screen in screens)
            {
                // The clicked screen is shown unless it is already current. Each other screen met
                // along the way is asked OnFinish, and a false stops the walk before any later
                // match.
                if (screen == ws)
                {
                    if (screenIndex != i)
                    {
                        ShowScreenByIndex(i);
                    }
                }
                else
                {
                    if (!screen.OnFinish())
                    {
                        return;
                    }
                }

                ++i;
            }
        }

        public void OnClose()
        {
            try
            {
                // Each screen closes inside its own try, so one failing OnClose does not stop the
                // rest.
                foreach (WizardScreen screen in screens)
                {
                    try
                    {
                        screen.OnClose();
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        public void SetSectionLabelFont(Font font)
        {
            // Acts on the current screen, so a screen must already be showing.
            WizardScreen screen = screens[screenIndex];
            screen.sectionLabel.Font = font;
        }

        public void SetScreensPanelVisible(string screenName, bool visible)
        {
            foreach (Control c in screensPanel.Controls)
            {
                // Side labels carry a leading indent from SetImageIndex, hence the trim. The match
                // is case-insensitive and applies to every control with matching text.
                if (c.Text.Trim().ToLower() == screenName.Trim().ToLower())
                {
                    c.Visible = visible;
                }
            }
            screensPanel.Invalidate();
        }

        public void SetScreenAsOption(string screenName, bool isOption)
        {
            try
            {
                foreach (WizardScreen screen in screens)
                {
                    // Matches the trimmed, lower-cased screen name; a name with no screen changes
                    // nothing. Turning a screen off both hides its side label and makes
                    // ShowScreenByIndex pass over it.
                    if (screen.screenName.Trim().ToLower() == screenName.Trim().ToLower())
                    {
                        screen.isOption = isOption;
                        screen.sectionLabel.Visible = isOption;
                        break;
                    }
                }
            }
            catch
            {
            }

            screensPanel.Invalidate();
        }

        public void SetForTarget()
        {
            // Layout is suspended while many side labels change visibility, so the list is laid
            // out once at the end.
            screensPanel.SuspendLayout();

            // Each branch sets every target-specific screen, so nothing enabled for an earlier
            // target stays on. Verify Settings (All) is on for every target, and any value other
            // than vmware or hyperv gets the custom set.
            if (SharedData.virtualizationTarget == "vmware")
            {
                SetScreenAsOption("Install (VMware)", true);
                SetScreenAsOption("Install (VMwareLinuxNda)", true);
                SetScreenAsOption("Install (VMwareInspector)", false);
                SetScreenAsOption("Verify Settings (All)", true);
                SetScreenAsOption("VMware Network Settings", true);
                SetScreenAsOption("VMware VM Settings", true);
                SetScreenAsOption("VMware Server", true);
                SetScreenAsOption("Requirements (VMware)", true);
                SetScreenAsOption("Download VMs", true);
                SetScreenAsOption("Requirements (Hyper-V)", false);
                SetScreenAsOption("Install Folder", false);
                SetScreenAsOption("Virtual Switches", false);
                SetScreenAsOption("Install (Hyper-V)", false);
                SetScreenAsOption("Network Settings", true);

                SetScreenAsOption("Install (Custom)", false);
                SetScreenAsOption("Configure VM", false);
                SetScreenAsOption("Install (LinuxNda)", false);
                SetScreenAsOption("Install (Inspector)", false);
            }
            else if (SharedData.virtualizationTarget == "hyperv")
            {
                SetScreenAsOption("Install (Hyper-V)", true);
                SetScreenAsOption("Network Settings", true);
                SetScreenAsOption("Verify Settings (All)", true);
                SetScreenAsOption("Virtual Switches", true);
                SetScreenAsOption("Install Folder", true);
                SetScreenAsOption("Requirements (Hyper-V)", true);
                SetScreenAsOption("Download VMs", true);

                SetScreenAsOption("VMware Server", false);
                SetScreenAsOption("VMware VM Settings", false);
                SetScreenAsOption("Requirements (VMware)", false);
                SetScreenAsOption("VMware Network Settings", false);
                SetScreenAsOption("Install (VMware)", false);
                SetScreenAsOption("Install (VMwareLinuxNda)", false);
                SetScreenAsOption("Install (VMwareInspector)", false);

                SetScreenAsOption("Install (Custom)", false);
                SetScreenAsOption("Configure VM", false);
                SetScreenAsOption("Install (LinuxNda)", false);
                SetScreenAsOption("Install (Inspector)", false);
            }
            else
            {
                SetScreenAsOption("Install (Custom)", true);
                SetScreenAsOption("Install (Hyper-V)", false);
                SetScreenAsOption("Network Settings", false);
                SetScreenAsOption("Verify Settings (All)", true);
                SetScreenAsOption("Virtual Switches", false);
                SetScreenAsOption("Install Folder", false);
                SetScreenAsOption("Requirements (Hyper-V)", false);
                SetScreenAsOption("Download VMs", false);

                SetScreenAsOption("VMware Server", false);
                SetScreenAsOption("VMware VM Settings", false);
                SetScreenAsOption("Requirements (VMware)", false);
                SetScreenAsOption("VMware Network Settings", false);
                SetScreenAsOption("Install (VMware)", false);
                SetScreenAsOption("Install (VMwareLinuxNda)", false);
                SetScreenAsOption("Install (VMwareInspector)", false);

                SetScreenAsOption("Configure VM", true);
                SetScreenAsOption("Install (LinuxNda)", false);
                SetScreenAsOption("Install (Inspector)", false);
            }

            screensPanel.ResumeLayout();
        }

        public void SetInstallScreen()
        {
            // Only the three install screens change here; unlike SetForTarget, a value that is
            // neither custom nor hyperv selects the VMware install screen.
            if (SharedData.virtualizationTarget == "custom")
            {
                SetScreenAsOption("Install (Custom)", true);
                SetScreenAsOption("Install (Hyper-V)", false);
                SetScreenAsOption("Install (VMware)", false);
            }
            else if (SharedData.virtualizationTarget == "hyperv")
            {
                SetScreenAsOption("Install (Hyper-V)", true);
                SetScreenAsOption("Install (VMware)", false);
                SetScreenAsOption("Install (Custom)", false);
            }
            else
            {
                SetScreenAsOption("Install (VMware)", true);
                SetScreenAsOption("Install (Hyper-V)", false);
                SetScreenAsOption("Install (Custom)", false);                
            }            
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The version file beside the installer reads "version: X", the form -vf writes.
            using (WebClient client = new WebClient())
            {
                updatePageText = Util.GetStringAfter(client.DownloadString(urlBase + ".txt"), "version:").Trim();
            }

            e.Result = new System.Version(updatePageText) > new System.Version(Version.version);
        }

        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A site that cannot be read, or holds no newer version, shows nothing.
            if (e.Error == null && (bool)e.Result)
            {
                updatePanel.Visible = true;
                updatePanel.BringToFront();
            }
        }

        private void downloadButton_Click(object sender, EventArgs e)
        {
            downloadButton.Visible = false;
            downloadProgressBar.Visible = true;
            downloadedInstaller = System.IO.Path.Combine(MainForm.cwd, installProgramName);

            WebClient wc = new WebClient();
            wc.DownloadProgressChanged += wc_DownloadProgressChanged;
            wc.DownloadFileCompleted += wc_DownloadFileCompleted;
            wc.DownloadFileAsync(new Uri(urlBase + ".exe"), downloadedInstaller);
        }

        private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                double bytesIn = e.BytesReceived;
                double totalBytes = e.TotalBytesToReceive;
                // The bar is capped at 99 and never looks complete. For 512 of 1024 bytes it shows
                // 50. A value the bar rejects throws, and the catch leaves the bar as it was.
                double percentage = (bytesIn / totalBytes) * 100;
                downloadProgressBar.Value = Math.Min(99, (int)Math.Round(percentage));
            }
            catch
            {
            }
        }

        private void wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // Once the download ends, the progress bar gives way to the launch button in the
                // same spot.
                downloadProgressBar.Visible = false;
                launchButton.Visible = true;
            }
            catch
            {
            }
        }

        private void GenericWizardControl_Load(object sender, EventArgs e)
        {
            // The background worker is started only outside debug mode.
            if (!SharedData.debugMode)
            {
                bgw.RunWorkerAsync();
            }
        }

        private void dismissPictureBox_Click(object sender, EventArgs e)
        {
            updatePanel.Visible = false;
        }

        private void launchButton_Click(object sender, EventArgs e)
        {
            // The new installer takes over, so this one closes without the exit question.
            System.Diagnostics.Process.Start(downloadedInstaller);
            SharedData.forceClose = true;
            SharedData.mainForm.Close();
        }
    }
}
