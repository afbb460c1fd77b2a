/*
 * Tests the new-installer notice: the panel appears, the new setup is downloaded and launched, the
 * panel can be dismissed, and no notice is shown in devmode or when the lab reports the same
 * version. FindProcess finds the launched setup by scanning the command lines under /proc. Every
 * test starts from a reset lab.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Inspector2Installer.Tests
{
    [Collection("lab")]
    public class UpdateNoticeTests
    {
        private readonly Lab lab;

        public UpdateNoticeTests(Lab lab)
        {
            this.lab = lab;
            lab.Reset();
        }

        /// <summary>
        /// Returns the first /proc entry whose cmdline contains the text, or 0 if none does.
        /// Entries that are not processes, or that end during the scan, throw and are skipped by
        /// the empty catch.
        /// </summary>
        public static int FindProcess(string text)
        {
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                try
                {
                    if (File.ReadAllText(Path.Combine(dir, "cmdline")).Contains(text))
                    {
                        return int.Parse(Path.GetFileName(dir));
                    }
                }
                catch
                {
                }
            }
            return 0;
        }

        [Fact]
        public void NewerInstallerIsOfferedDownloadedAndLaunched()
        {
            // The download target is deleted first so that a copy left by an earlier run cannot
            // pass the byte comparison.
            string downloaded = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NetworkDetectiveApplianceSetup.exe");
            File.Delete(downloaded);
            using (Wizard w = new Wizard())
            {
                Panel panel = Wizard.Get<Panel>(w.Wc, "updatePanel");
                Assert.True(Wizard.PumpUntil(() => panel.Visible, 20));

                Wizard.Get<Button>(w.Wc, "downloadButton").PerformClick();
                Button launch = Wizard.Get<Button>(w.Wc, "launchButton");
                Assert.True(Wizard.PumpUntil(() => launch.Visible, 30));
                // The bytes of the downloaded file must equal the built installer's, which is what
                // the lab serves as the newer setup.
                Assert.Equal(File.ReadAllBytes(Path.Combine(Lab.Root, "src", "bin", "Debug", "net48", "Inspector2Installer.exe")), File.ReadAllBytes(downloaded));

                launch.PerformClick();
                int pid = 0;
                // The lambda stores the pid it finds, so the launched setup can be killed. After
                // launching, the wizard form is hidden and no dialog was raised.
                Assert.True(Wizard.PumpUntil(() => (pid = FindProcess("NetworkDetectiveApplianceSetup.exe")) != 0, 10));
                System.Diagnostics.Process.Start("kill", pid.ToString()).WaitForExit();
                Assert.False(w.Form.Visible);
                Assert.Empty(w.Dialogs);
            }
        }

        [Fact]
        public void DismissHidesTheNoticeAndNoNoticeForTheSameVersionOrDevmode()
        {
            using (Wizard w = new Wizard())
            {
                Panel panel = Wizard.Get<Panel>(w.Wc, "updatePanel");
                Assert.True(Wizard.PumpUntil(() => panel.Visible, 20));
                // Calling the dismiss handler hides the panel at once.
                Wizard.Call(w.Wc, "dismissPictureBox_Click", null, EventArgs.Empty);
                Assert.False(panel.Visible);
            }

            using (Wizard w = new Wizard("-devmode"))
            {
                // In devmode, three seconds pass and the panel still stays hidden.
                Wizard.Pump(3000);
                Assert.False(Wizard.Get<Panel>(w.Wc, "updatePanel").Visible);
            }

            // The lab now reports the running version. The test waits until the check's worker is
            // no longer busy and then pumps briefly before checking that the panel is still
            // hidden.
            lab.Reset("{\"installerVersion\": \"" + Version.version + "\"}");
            using (Wizard w = new Wizard())
            {
                System.ComponentModel.BackgroundWorker bgw = Wizard.Get<System.ComponentModel.BackgroundWorker>(w.Wc, "bgw");
                Assert.True(Wizard.PumpUntil(() => !bgw.IsBusy, 20));
                Wizard.Pump(300);
                Assert.False(Wizard.Get<Panel>(w.Wc, "updatePanel").Visible);
            }
        }
    }
}
