/*
 * Runs the installer's install screens end to end against the lab and checks what they leave
 * behind. Each test drives a Wizard from the first screens to an install screen, waits for that
 * screen's background worker, and compares the task list it reports, flattened by Tasks into
 * "code=result" pairs. It then checks the appliance files, VMs and shared settings that the lab
 * and SharedData hold afterwards. Every test starts from a reset lab, so it does not see another
 * test's appliances or VMs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Inspector2Installer.Controls;
using Xunit;

namespace Inspector2Installer.Tests
{
    /// <summary>
    /// Joins the "lab" collection, so all these tests share the one Lab started by LabCollection
    /// and run one after another.
    /// </summary>
    [Collection("lab")]
    public class InstallTests
    {
        private readonly Lab lab;

        /// <summary>
        /// xUnit builds a new instance for each test, so this Reset runs before every test and puts
        /// the lab's data back.
        /// </summary>
        public InstallTests(Lab lab)
        {
            this.lab = lab;
            lab.Reset();
        }

        /// <summary>Takes the manual path to the Configure VM screen.</summary>
        private static Wizard ToConfigureVm()
        {
            // Takes the custom target up to the credentials screen and signs in there.
            Wizard w = SignInTests.ToCredentials("custom");
            SignInTests.SignIn(w, "tester@example.com", "Secret#1");
            // A fresh folder for each test keeps one test's installlog.txt out of another's
            // checks.
            SharedData.downloadDir = DownloadTests.NewFolder();
            w.Next();
            Assert.IsType<CustomSettingsControl>(w.Current);
            return w;
        }

        /// <summary>
        /// Types the address, presses Next and returns the error label's text; an empty string
        /// means the address was accepted.
        /// </summary>
        private static string CheckIp(Wizard w, string ip)
        {
            Wizard.Get<TextBox>(w.Current, "ipTextBox").Text = ip;
            w.Next();
            // Reads the error through Screen rather than Current because after an accepted address
            // Current has already moved on to the proxy screen.
            return Wizard.Get<Label>(w.Screen<CustomSettingsControl>(), "errLabel").Text;
        }

        /// <summary>Pumps until the install screen's worker is done; the task states.</summary>
        public static string Tasks(Wizard w, int seconds = 120)
        {
            // The install screen's worker runs the tasks; the test thread must keep pumping
            // messages for it to finish and report.
            System.ComponentModel.BackgroundWorker bgw = Wizard.Get<System.ComponentModel.BackgroundWorker>(w.Current, "bgw");
            Assert.True(Wizard.PumpUntil(() => !bgw.IsBusy, seconds));
            // The extra pump lets the worker's completion handlers and any dialogs run before the
            // task list is read.
            Wizard.Pump(300);
            // For example "NDA-STATUS=no,NDA-CFG=" shows a failed first task followed by a task
            // with no result.
            return string.Join(",", Wizard.Get<List<Task>>(w.Current, "tasks").Select(t => t.code + "=" + t.success));
        }

        [Fact]
        public void ConfigureVmAcceptsOnlyAFreshAppliance()
        {
            using (Wizard w = ToConfigureVm())
            {
                Assert.Equal("Please enter a valid IP Address.", CheckIp(w, "not-an-ip"));
                Assert.Equal("Device was previously configured as an NDA.", CheckIp(w, "127.0.0.32"));
                Assert.Equal("The specified IP does not seem to be a valid NDA device.", CheckIp(w, "127.0.0.33"));
                // After an error the wizard stays on the same screen.
                Assert.IsType<CustomSettingsControl>(w.Current);
                // The lab treats this address as a fresh appliance: no error, the screen moves to
                // the proxy settings, and the address is kept in SharedData.vmIp.
                Assert.Equal("", CheckIp(w, "127.0.0.31"));
                Assert.IsType<ProxyControl>(w.Current);
                Assert.Equal("127.0.0.31", SharedData.vmIp);
            }
        }

        [Fact]
        public void CustomInstallConfiguresTheApplianceOverSsh()
        {
            using (Wizard w = ToConfigureVm())
            {
                CheckIp(w, "127.0.0.31");
                // Turns on a proxy, so its host should end up in the appliance's proxy.cfg.
                Wizard.Get<CheckBox>(w.Current, "proxyCheckBox").Checked = true;
                Wizard.Get<TextBox>(w.Current, "serverTextBox").Text = "proxy.lab.local";
                Wizard.Get<TextBox>(w.Current, "portTextBox").Text = "3128";
                w.Next();
                w.Next();
                Assert.IsType<InstallCustomControl>(w.Current);
                // All four appliance tasks succeed on a fresh appliance.
                Assert.Equal("NDA-STATUS=yes,NDA-CFG=yes,NDA-SRV=yes,NDA-UPD=yes", Tasks(w));
                Assert.True(w.SuccessShown);
                // Appliance files are read from the lab's state folder; ApplianceFile returns null
                // for a file that does not exist.
                Assert.Equal("deviceid=I2-1001\ntype=Inspector2\n\n", Lab.ApplianceFile("manual-fresh", "opt/nda/main.cfg"));
                Assert.Equal("I2-1001\n", Lab.ApplianceFile("manual-fresh", "proc/sys/kernel/hostname"));
                Assert.Contains("host=proxy.lab.local", Lab.ApplianceFile("manual-fresh", "opt/nda/proxy.cfg"));
                // updatenow is checked to be absent once the install has finished.
                Assert.Null(Lab.ApplianceFile("manual-fresh", "opt/nda/updatenow"));
                string log = File.ReadAllText(Path.Combine(SharedData.downloadDir, "installlog.txt"));
                Assert.Contains("Setup was successful.", log);
            }
        }

        [Fact]
        public void ResumeFinishesAFailedInstallSkippingTheTicks()
        {
            using (Wizard w = ToConfigureVm())
            {
                CheckIp(w, "127.0.0.31");
                // Moves past the proxy screen without a proxy.
                w.Next();
                // The appliance is configured by someone else before the install starts.
                new SshConnection("127.0.0.31", "root", "SSH_PASSWORD_PLACEHOLDER").RunCmd("echo x > /opt/nda/main.cfg", ref ignored, ref ignored);
                w.Next();
                // The status check fails on an appliance that already has main.cfg, and the later
                // tasks are left with no result.
                Assert.Equal("NDA-STATUS=no,NDA-CFG=,NDA-SRV=,NDA-UPD=", Tasks(w));
                Button resume = Wizard.Get<Button>(w.Current, "resumeButton");
                Assert.True(resume.Visible);
                Assert.False(w.SuccessShown);

                // Deleting the file from the lab's state makes the appliance fresh again, so the
                // resumed run can succeed.
                File.Delete(Path.Combine(Lab.StateDir, "appliances", "manual-fresh", "opt", "nda", "main.cfg"));
                resume.PerformClick();
                Assert.Equal("NDA-STATUS=yes,NDA-CFG=yes,NDA-SRV=yes,NDA-UPD=yes", Tasks(w));
                Assert.True(w.SuccessShown);
            }
        }

        /// <summary>The lab's Hyper-V host or vCenter answering a script.</summary>
        public static string Ps(string script)
        {
            using (System.Net.WebClient client = new System.Net.WebClient())
            {
                return client.UploadString(Lab.PsUrl + "/ps", script);
            }
        }

        [Fact]
        public void HyperVInstallWithANewSwitchAndDhcp()
        {
            string folder = DownloadTests.NewFolder();
            // Starts from the install-folder screen of the Hyper-V path.
            using (Wizard w = ScreensTests.ToInstallFolder())
            {
                Wizard.Get<TextBox>(w.Current, "folderTextBox").Text = folder;
                w.Next();
                // Asks for a new virtual switch rather than an existing one.
                Wizard.Get<RadioButton>(w.Current, "newRadioButton").Checked = true;
                w.Next();
                w.Next();
                w.Next();
                w.Next();
                Assert.IsType<InstallHyperVControl>(w.Current);
                // The Hyper-V run adds extraction, switch, VM and network tasks before the four
                // appliance tasks.
                Assert.Equal("EXTRACT=yes,VS-EXTERNAL=yes,NDA-VM=yes,NET-SETUP=yes,NDA-STATUS=yes,NDA-CFG=yes,NDA-SRV=yes,NDA-UPD=yes", Tasks(w));
                Assert.True(w.SuccessShown);
                Assert.True(File.Exists(Path.Combine(folder, "I2-1001.vhdx")));
                // The disk is found under the VM's name and the bundle's file name is gone.
                Assert.False(File.Exists(Path.Combine(folder, "Inspector2-HyperV.vhdx")));
                Assert.Contains("Inspector External [Intel(R) I210 Gigabit Network Connection]", SharedData.externalVirtualSwitches);
                Assert.Contains("\"I2-1001\"", Ps("Get-VM | % {$_.Name.ToString()}"));
                // Only the prefix is checked, since with DHCP the address comes from the lab.
                Assert.StartsWith("127.0.0.1", SharedData.vmIp);
                Assert.Equal("deviceid=I2-1001\ntype=Inspector2\n\n", Lab.ApplianceFile("I2-1001", "opt/nda/main.cfg"));
                string log = File.ReadAllText(Path.Combine(SharedData.downloadDir, "installlog.txt"));
                // The log records a failed VM start, yet the install still ends in success.
                Assert.Contains("Failed to start VM due to insufficient memory.", log);
                Assert.Contains("Setup was successful.", log);
            }
        }

        [Fact]
        public void HyperVInstallWithAStaticAddressAndTheLog()
        {
            string folder = DownloadTests.NewFolder();
            using (Wizard w = ScreensTests.ToInstallFolder())
            {
                Wizard.Get<TextBox>(w.Current, "folderTextBox").Text = folder;
                w.Next();
                w.Next();
                // Chooses a static address, so vmIp must be exactly the address typed in.
                Wizard.Get<RadioButton>(w.Current, "staticRadioButton").Checked = true;
                Wizard.Get<TextBox>(w.Current, "ipTextBox").Text = "127.0.0.60";
                Wizard.Get<TextBox>(w.Current, "gwTextBox").Text = "127.0.0.1";
                w.Next();
                w.Next();
                w.Next();
                Assert.Equal("EXTRACT=yes,VS-EXTERNAL=yes,NDA-VM=yes,NET-SETUP=yes,NDA-STATUS=yes,NDA-CFG=yes,NDA-SRV=yes,NDA-UPD=yes", Tasks(w));
                Assert.Equal("127.0.0.60", SharedData.vmIp);
                // The lab's Hyper-V host must also report the static address on the VM's adapter.
                Assert.Contains("\"127.0.0.60\"", Ps("Get-VM -Name 'I2-1001' | Select -ExpandProperty NetworkAdapters | Select -ExpandProperty IPAddresses"));

                // View Install Log shows the log in the notepad stand-in's window.
                Wizard.Call(w.Current, "logLinkLabel_LinkClicked", null, null);
                int pid = 0;
                // The expected command line of the log viewer, with its arguments separated by NUL
                // characters, ending in the install log's path.
                string shown = "xmessage\0-title\0" + Path.Combine(SharedData.downloadDir, "installlog.txt");
                // Waits up to 10 seconds for that process to appear; its id is captured for the
                // kill below.
                Assert.True(Wizard.PumpUntil(() => (pid = UpdateNoticeTests.FindProcess(shown)) != 0, 10));
                // Ends the viewer so that no window is left open after the test.
                System.Diagnostics.Process.Start("kill", pid.ToString()).WaitForExit();
            }
        }

        [Fact]
        public void VmwareInstallImportsStartsAndConfiguresTheAppliance()
        {
            // Starts from the download screen of the VMware path, with a new download folder.
            using (Wizard w = DownloadTests.ToDownload(DownloadTests.NewFolder()))
            {
                w.Next();
                Wizard.Get<RadioButton>(w.Current, "staticRadioButton").Checked = true;
                Wizard.Get<TextBox>(w.Current, "ipTextBox").Text = "127.0.0.61";
                Wizard.Get<TextBox>(w.Current, "gwTextBox").Text = "127.0.0.1";
                Wizard.Get<TextBox>(w.Current, "dns1TextBox").Text = "127.0.0.53";
                w.Next();
                w.Next();
                w.Next();
                Assert.IsType<InstallVmwareControl>(w.Current);
                // The VMware run has no extraction or switch step but adds NDA-IP, and gets 180
                // seconds instead of the default 120.
                Assert.Equal("NDA-VM=yes,NET-SETUP=yes,NDA-IP=yes,NDA-STATUS=yes,NDA-CFG=yes,NDA-SRV=yes,NDA-UPD=yes", Tasks(w, 180));
                Assert.True(w.SuccessShown);
                Assert.Equal("127.0.0.61", SharedData.vmIp);
                // Signs in to the lab's vCenter and asks for the new VM's power state.
                string vm = Ps("Connect-VIServer -Server '127.0.0.1' -User 'administrator@vsphere.local' -Password 'VCENTER_PASSWORD'; Get-VM -Name \"I2-1001\" | select PowerState | out-string");
                Assert.Contains("PoweredOn", vm);
                Assert.Equal("deviceid=I2-1001\ntype=Inspector2\n\n", Lab.ApplianceFile("I2-1001", "opt/nda/main.cfg"));
            }
        }

        /// <summary>
        /// Receives the output strings that RunCmd takes by ref; the test does not read them.
        /// </summary>
        private string ignored = "";
    }
}
