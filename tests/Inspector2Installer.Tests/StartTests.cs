/*
 * Tests startup: the window title, the side list for each target, the command-line switches and
 * the cancel confirmation. Most tests build a Wizard in-process. Some instead start the built
 * executable with Run under mono and watch for files it writes or windows it opens. Every test
 * starts from a reset lab.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Inspector2Installer.Controls;
using Xunit;

namespace Inspector2Installer.Tests
{
    [Collection("lab")]
    public class StartTests
    {
        /// <summary>
        /// These runs need a Debug build of the installer in the src output folder under Lab.Root.
        /// </summary>
        private static readonly string Exe = Path.Combine(Lab.Root, "src", "bin", "Debug", "net48", "Inspector2Installer.exe");

        public StartTests(Lab lab)
        {
            lab.Reset();
        }

        [Fact]
        public void StartShowsTheWizardOnInstallTarget()
        {
            using (Wizard w = new Wizard("-devmode"))
            {
                Assert.Equal("Inspector 2 Installer - v" + Version.version, w.Form.Text);
                Assert.Equal("Install Target", w.Title);
                Assert.IsType<TargetControl>(w.Current);
                // With the Hyper-V target, the side list names the eleven screens in the order
                // they appear.
                Assert.Equal(new[] { "Install Target", "Requirements (Hyper-V)", "Network Detective Credentials", "Appliance ID", "Download VMs",
                    "Install Folder", "Virtual Switches", "Network Settings", "Proxy Settings (optional)", "Verify Settings", "Install" }, w.SideList);
            }
        }

        /// <summary>
        /// The executable path is quoted, but the arguments are joined with single spaces and not
        /// quoted, so an argument that contains a space would be split in two. The working
        /// directory decides where files written with relative paths end up.
        /// </summary>
        private static Process Run(string dir, params string[] args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Exe + "\" " + string.Join(" ", args));
            psi.UseShellExecute = false;
            psi.WorkingDirectory = dir;
            return Process.Start(psi);
        }

        [Fact]
        public void VersionSwitchesWriteTheVersionAndExit()
        {
            // A new temporary folder means no version file left over from an earlier run can make
            // the check pass.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            // "-v" writes just the version to version.txt and exits with code 0, and the test
            // waits at most 30 seconds for it.
            Process p = Run(dir, "-v");
            Assert.True(p.WaitForExit(30000));
            Assert.Equal(0, p.ExitCode);
            Assert.Equal(Version.version, File.ReadAllText(Path.Combine(dir, "version.txt")));

            // "-vf" writes "version: " plus the version to a different file. Only the exit is
            // awaited here, and the exit code is not checked.
            p = Run(dir, "-devmode", "-vf");
            Assert.True(p.WaitForExit(30000));
            Assert.Equal("version: " + Version.version, File.ReadAllText(Path.Combine(dir, "NetworkDetectiveApplianceSetup.txt")));
        }

        [Fact]
        public void MissingInstallDirIsRefusedWithAMessage()
        {
            // The install folder given does not exist. The test reads the X window tree until a
            // window titled "Invalid Install Directory" shows up, then checks the process is still
            // running while that message is open.
            Process p = Run(Path.GetTempPath(), "-installdir", "/no/such/folder");
            try
            {
                Assert.True(Wizard.PumpUntil(() =>
                {
                    Process x = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true });
                    return x.StandardOutput.ReadToEnd().Contains("Invalid Install Directory");
                }, 30));
                Assert.False(p.HasExited);
            }
            finally
            {
                // The process is killed even if the assertions fail, so the message window is not
                // left open.
                p.Kill();
            }
        }

        [Fact]
        public void InstallDirAndSiteSwitchesAreTaken()
        {
            // The trailing slash is trimmed so the value stored can be compared as given. Of the
            // two "-installdir" switches, the later one is the one stored.
            string dir = Path.GetTempPath().TrimEnd('/');
            using (Wizard w = new Wizard("-alpha", "-installdir", Lab.Root, "-installdir", dir))
            {
                Assert.EndsWith(" (alpha mode)", w.Form.Text);
                // Each mode appends its own folder to Lab.Site: "alpha/", "beta/", or "download/"
                // when no mode switch is given.
                Assert.Equal(Lab.Site + "alpha/", SharedData.downloadBaseUrl);
                Assert.Equal(dir, SharedData.installDir);
            }

            using (Wizard w = new Wizard("-beta", "-internal"))
            {
                Assert.EndsWith(" (beta mode)", w.Form.Text);
                Assert.Equal(Lab.Site + "beta/", SharedData.downloadBaseUrl);
                Assert.True(SharedData.internalMode);
            }

            using (Wizard w = new Wizard())
            {
                Assert.Equal("Inspector 2 Installer - v" + Version.version, w.Form.Text);
                Assert.Equal(Lab.Site + "download/", SharedData.downloadBaseUrl);
            }
        }

        [Fact]
        public void TargetChoiceShowsThatTargetsScreens()
        {
            using (Wizard w = new Wizard("-devmode"))
            {
                TargetControl tc = w.Screen<TargetControl>();
                // Checking a target radio button updates virtualizationTarget and the side list at
                // once, without any Next.
                Wizard.Get<RadioButton>(tc, "vmwRadioButton").Checked = true;
                Assert.Equal("vmware", SharedData.virtualizationTarget);
                Assert.Equal(new[] { "Install Target", "Requirements (VMware)", "Network Detective Credentials", "Appliance ID", "VMware Server",
                    "VMware VM Settings", "VMware Network Settings", "Download VMs", "Network Settings", "Proxy Settings (optional)", "Verify Settings", "Install" }, w.SideList);

                Wizard.Get<RadioButton>(tc, "customRadioButton").Checked = true;
                Assert.Equal(new[] { "Install Target", "Network Detective Credentials", "Appliance ID", "Configure VM",
                    "Proxy Settings (optional)", "Verify Settings", "Install" }, w.SideList);

                Wizard.Get<RadioButton>(tc, "hvRadioButton").Checked = true;
                Assert.Contains("Requirements (Hyper-V)", w.SideList);
                Assert.DoesNotContain("Configure VM", w.SideList);
            }
        }

        [Fact]
        public void CancelAsksFirstUnlessDevmode()
        {
            using (Wizard w = new Wizard())
            {
                // Answer presets the reply to the confirmation dialog. "No" keeps the form open,
                // and "Yes" hides it and sets cancelDownload.
                w.Answer = DialogResult.No;
                w.Wc.GetCancelButton().PerformClick();
                Wizard.Pump(300);
                Assert.Contains("Confirm Cancel: Are you sure you want to cancel and exit this program?", w.Dialogs);
                Assert.True(w.Form.Visible);

                w.Answer = DialogResult.Yes;
                w.Wc.GetCancelButton().PerformClick();
                Wizard.Pump(300);
                Assert.False(w.Form.Visible);
                Assert.True(SharedData.cancelDownload);
            }

            using (Wizard w = new Wizard("-devmode"))
            {
                // In devmode, closing the form shows no dialog at all.
                w.Form.Close();
                Wizard.Pump(300);
                Assert.Empty(w.Dialogs);
                Assert.False(w.Form.Visible);
            }
        }
    }
}
