/*
 * Runs the Hyper-V and VMware requirement screens against the lab's host inventory and checks what
 * their checks store in SharedData and show on screen. Each test opens a Wizard, moves to a
 * requirements screen, and waits for its background worker with Finish. It then changes the
 * inventory through Lab.Reset and Inventory, or breaks the internet check by pointing the download
 * URL at an unreachable port, and runs the checks again with Recheck. Recheck and Finish are
 * internal so that other test classes can drive the same screens.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Inspector2Installer.Controls;
using Xunit;

namespace Inspector2Installer.Tests
{
    [Collection("lab")]
    public class RequirementsTests
    {
        private readonly Lab lab;

        public RequirementsTests(Lab lab)
        {
            this.lab = lab;
            // Resets the lab before each test, since most tests here change its inventory.
            lab.Reset();
        }

        /// <summary>The lab's inventory with one text replaced, as a data file for Reset.</summary>
        public static string Inventory(string from, string to)
        {
            string f = Path.Combine(Path.GetTempPath(), "inventory-" + System.Guid.NewGuid().ToString("N") + ".json");
            string text = File.ReadAllText(Path.Combine(Lab.Root, "stubs", "lab", "inventory.json"));
            // Fails at once if the text to replace is absent, rather than resetting to an
            // unchanged inventory.
            Assert.Contains(from, text);
            File.WriteAllText(f, text.Replace(from, to));
            // For example Inventory("\"azure\": false", "\"azure\": true") returns {"inventory":
            // "<temp file>"} with the file showing azure as true.
            return "{\"inventory\": \"" + f + "\"}";
        }

        internal static void Recheck(Wizard w)
        {
            // Invokes the recheck link's click handler by reflection, with null sender and
            // arguments, then waits for the rerun to finish.
            Wizard.Call(w.Current, "recheckLinkLabel_LinkClicked", null, null);
            Finish(w);
        }

        internal static void Finish(Wizard w)
        {
            BackgroundWorker bgw = Wizard.Get<BackgroundWorker>(w.Current, "bgw");
            // Fails the test if the screen's worker is still busy after 60 seconds; the pump after
            // it lets the UI apply the results.
            Assert.True(Wizard.PumpUntil(() => !bgw.IsBusy, 60));
            Wizard.Pump(200);
        }

        [Fact]
        public void HyperVChecksGatherTheHostFromTheLab()
        {
            // With -devmode, the first Next leads to the Hyper-V requirements screen.
            using (Wizard w = new Wizard("-devmode"))
            {
                w.Next();
                Assert.IsType<RequirementsHypervControl>(w.Current);
                Finish(w);
                Assert.True(SharedData.psExecutionPolicyPassed);
                Assert.True(SharedData.internetPassed);
                Assert.Equal("263c6430f0e1c81561313a7a946b4c43", SharedData.bundleChksumHyperV);
                // The external switch is listed together with its adapter's name in brackets.
                Assert.Equal(new[] { "External Switch [Ethernet]" }, SharedData.externalVirtualSwitches);
                Assert.Equal(new[] { "Internal Switch" }, SharedData.internalVirtualSwitches);
                Assert.Equal("Ethernet 2 127.0.0.12", string.Join(",", SharedData.physicalNicAvailable.Select(n => n.id + " " + n.ip)));
                Assert.Equal(new[] { "Build Server" }, SharedData.vms);
                Recheck(w);
                // After a recheck the adapter list is the same as before; the entries are not
                // added a second time.
                Assert.Equal("Ethernet 2 127.0.0.12", string.Join(",", SharedData.physicalNicAvailable.Select(n => n.id + " " + n.ip)));
                Assert.False(SharedData.onAzure);
                // WMI does not run under Mono: Hyper-V and its PowerShell tools show as missing.
                Assert.False(SharedData.hypervEnabled);
                // Next stays enabled even though hypervEnabled is false.
                Assert.True(w.Wc.GetNextButton().Enabled);
            }
        }

        [Fact]
        public void HyperVRecheckShowsFailuresAndTheDiskOverride()
        {
            lab.Reset(Inventory("\"azure\": false", "\"azure\": true"));
            using (Wizard w = new Wizard("-devmode"))
            {
                // Set after the Wizard is built, because its constructor resets every SharedData
                // field; a minimum this high makes the disk check fail.
                SharedData.minDisk = 1000000;
                w.Next();
                Finish(w);
                Assert.True(SharedData.onAzure);
                Assert.False(SharedData.diskPassed);
                Assert.True(Wizard.Get<LinkLabel>(w.Current, "diskLinkLabel").Visible);
                // Clicking the disk link turns the disk result into an override.
                Wizard.Call(w.Current, "diskLinkLabel_LinkClicked", null, null);
                Assert.Equal("Override", Wizard.Get<Label>(w.Current, "diskLabel").Text);

                // Renaming the hyperv entry makes the execution-policy check fail on the hyper-v
                // module.
                lab.Reset(Inventory("\"hyperv\"", "\"no-hyperv\""));
                // Port 1 is not listening, so the internet check fails.
                SharedData.downloadBaseUrl = "https://localhost:1/download/";
                Recheck(w);
                Assert.False(SharedData.psExecutionPolicyPassed);
                Assert.False(SharedData.internetPassed);
                string errors = Wizard.Get<TextBox>(w.Current, "errorTextBox").Text;
                Assert.Contains("EXECUTION POLICY: The specified module 'hyper-v'", errors);
            }
        }

        [Fact]
        public void VMwareChecksFindPowerCliAsModuleOrSnapIn()
        {
            using (Wizard w = new Wizard())
            {
                // Without -devmode the target screen is used, and choosing VMware there leads to
                // the VMware requirements screen.
                Wizard.Get<RadioButton>(w.Screen<TargetControl>(), "vmwRadioButton").Checked = true;
                w.Next();
                Assert.IsType<RequirementsVmwareControl>(w.Current);
                Finish(w);
                Assert.True(SharedData.vmwarePowerCli);
                Assert.True(SharedData.vmwareUsingModules);
                Assert.Equal("191a0803c92d70b3152808c6bafb10d7", SharedData.bundleChksumVmware);
                Assert.True(w.Wc.GetNextButton().Enabled);

                // A working folder where the version file cannot be written still finds the module.
                File.Delete("vmware-version.txt");
                // A folder with the version file's name in the working folder makes writing that
                // file fail.
                Directory.CreateDirectory("vmware-version.txt");
                try
                {
                    Recheck(w);
                }
                finally
                {
                    // Removed in finally so that the folder does not break later runs, even when
                    // the recheck throws.
                    Directory.Delete("vmware-version.txt");
                }
                Assert.True(SharedData.vmwarePowerCli);
                Assert.True(SharedData.internetPassed);

                // PowerCLI installed as a snap-in still counts as found, but not as modules.
                lab.Reset(Inventory("\"powercli\": \"module\"", "\"powercli\": \"snapin\""));
                Recheck(w);
                Assert.True(SharedData.vmwarePowerCli);
                Assert.False(SharedData.vmwareUsingModules);

                // The module loads but gives no version line: the known PowerCLI 6.5 issue.
                lab.Reset(Inventory("\"powercliVersion\": \"VMware PowerCLI 12.7.0 build 20091289\"", "\"powercliVersion\": \"\""));
                Recheck(w);
                Assert.False(SharedData.vmwarePowerCli);
                Assert.True(Wizard.Get<Panel>(w.Current, "err65Panel").Visible);
                Assert.Contains("PowerCLI 6.5.1", Wizard.Get<Label>(w.Current, "label2").Text);

                // With no PowerCLI and no internet, the PowerCLI panel and an internet error are
                // shown.
                lab.Reset(Inventory("\"powercli\": \"module\"", "\"powercli\": \"none\""));
                SharedData.downloadBaseUrl = "https://localhost:1/download/";
                Recheck(w);
                Assert.False(SharedData.vmwarePowerCli);
                Assert.True(Wizard.Get<Panel>(w.Current, "pcliPanel").Visible);
                Assert.NotEqual("", Wizard.Get<Label>(w.Current, "internetErrLabel").Text);
                // With PowerCLI missing, Next stays disabled.
                Assert.False(w.Wc.GetNextButton().Enabled);
            }
        }
    }
}
