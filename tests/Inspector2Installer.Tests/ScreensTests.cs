/*
 * Drives the Hyper-V and custom wizard paths from the Install Folder screen to Verify Settings and
 * checks what each screen stores in the static SharedData. ToInstallFolder is the shared route
 * that gets a wizard onto the Install Folder screen, and the other test files also use it. Summary
 * reads the Verify Settings table back as text lines. Each test first has a screen refuse bad
 * input and then accept good input. Because SharedData is static, the tests belong to the "lab"
 * collection, and the constructor resets the lab before each test.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Inspector2Installer.Controls;
using Xunit;

namespace Inspector2Installer.Tests
{
    [Collection("lab")]
    public class ScreensTests
    {
        private readonly Lab lab;

        public ScreensTests(Lab lab)
        {
            this.lab = lab;
            // xUnit builds a new instance of the class for every test, so the lab is reset before
            // each one.
            lab.Reset();
        }

        /// <summary>Takes the Hyper-V path (-devmode) to the Install Folder screen.</summary>
        public static Wizard ToInstallFolder(params string[] args)
        {
            // "-devmode" is placed ahead of any extra switches, so callers can only add to it.
            Wizard w = new Wizard(new[] { "-devmode" }.Concat(args).ToArray());
            w.Next();
            // RequirementsTests.Finish gets past the requirements screen before the next move to
            // the credentials screen.
            RequirementsTests.Finish(w);
            w.Next();
            SignInTests.SignIn(w, "tester@example.com", "Secret#1");
            // A new, empty download folder is set before leaving the Appliance ID screen, so the
            // Download VMs screen works in a folder that earlier tests have not touched.
            SharedData.downloadDir = DownloadTests.NewFolder();
            w.Next();
            Assert.IsType<DownloadVmsControl>(w.Current);
            w.Next();
            Assert.IsType<InstallFolderControl>(w.Current);
            return w;
        }

        /// <summary>The Verify Settings summary as "key value" lines.</summary>
        public static List<string> Summary(Wizard w)
        {
            // The summary is expected to be the first child control of the Verify screen, and the
            // cast throws if that layout changes.
            TableLayoutPanel t = (TableLayoutPanel)w.Screen<VerifyHyperVControl>().Controls[0];
            // Cells are grouped by table row, the rows are ordered, and each row's cell texts are
            // joined with one space. A label cell "Port:" and a value cell "3128" in the same row
            // become "Port: 3128". Rows whose joined text is exactly empty are dropped.
            return t.Controls.Cast<Control>().GroupBy(c => t.GetRow(c)).OrderBy(g => g.Key)
                .Select(g => string.Join(" ", g.Select(c => c.Text))).Where(s => s != "").ToList();
        }

        [Fact]
        public void HyperVScreensStoreFolderSwitchNetworkAndProxy()
        {
            string folder = DownloadTests.NewFolder();
            using (Wizard w = ToInstallFolder())
            {
                // The box starts with the current SharedData.installDir, and the screen writes
                // back to it only when Next is accepted.
                TextBox box = Wizard.Get<TextBox>(w.Current, "folderTextBox");
                Assert.Equal(SharedData.installDir, box.Text);
                // A subfolder that does not exist keeps the wizard on this screen and puts the
                // path into the error label.
                box.Text = folder + "/missing";
                w.Next();
                Assert.IsType<InstallFolderControl>(w.Current);
                Assert.Equal("The install folder " + folder + "/missing does not exist.", Wizard.Get<Label>(w.Current, "errLabel").Text);
                box.Text = folder;
                w.Next();
                Assert.Equal(folder, SharedData.installDir);

                Assert.IsType<VsControl>(w.Current);
                // The existing-switch combo preselects the external switch, so Next with no
                // changes stores that switch and leaves vsNewExternalSwitchNic null.
                Assert.Equal("External Switch [Ethernet]", Wizard.Get<ComboBox>(w.Current, "existingComboBox").Text);
                w.Next();
                Assert.Equal("External Switch [Ethernet]", SharedData.externalVirtualSwitch);
                Assert.Null(SharedData.vsNewExternalSwitchNic);
                w.Back();
                // When a new switch is chosen, its name comes from the adapter id. The adapter
                // "Ethernet 2" gives the switch "Inspector External [Ethernet 2]", and that
                // adapter is stored as vsNewExternalSwitchNic.
                Wizard.Get<RadioButton>(w.Current, "newRadioButton").Checked = true;
                Assert.Equal("Ethernet 2 (127.0.0.12)", Wizard.Get<ComboBox>(w.Current, "nicComboBox").Text);
                w.Next();
                Assert.Equal("Inspector External [Ethernet 2]", SharedData.externalVirtualSwitch);
                Assert.Equal("Ethernet 2", SharedData.vsNewExternalSwitchNic.id);

                Assert.IsType<NetworkControl>(w.Current);
                // A reference is kept so that later steps can prove that a refused Next leaves
                // this same instance on screen.
                NetworkControl nc = (NetworkControl)w.Current;
                w.Next();
                // DHCP is the default, so Next with no changes stores useDHCP true.
                Assert.True(SharedData.networkSettings.useDHCP);
                w.Back();
                Wizard.Get<RadioButton>(nc, "staticRadioButton").Checked = true;
                Wizard.Get<TextBox>(nc, "ipTextBox").Text = "127.0.0.60";
                Wizard.Get<TextBox>(nc, "gwTextBox").Text = "not an address";
                Wizard.Get<TextBox>(nc, "dns1TextBox").Text = "127.1";
                // A gateway that is not an address and a DNS value in shortened dotted form both
                // make their labels turn dark red, while the valid IP label stays black.
                w.Next();
                Assert.Same(nc, w.Current);
                Assert.Equal(Color.DarkRed, Wizard.Get<Label>(nc, "gwLabel").ForeColor);
                Assert.Equal(Color.DarkRed, Wizard.Get<Label>(nc, "dns1Label").ForeColor);
                Assert.Equal(Color.Black, Wizard.Get<Label>(nc, "ipLabel").ForeColor);
                Wizard.Get<TextBox>(nc, "dns1TextBox").Text = "127.0.0.53";
                Wizard.Get<TextBox>(nc, "gwTextBox").Text = "127.0.0.1";
                // The alternate DNS is made equal to the preferred one to get the duplicate error.
                // Clearing it afterwards is accepted, which shows the alternate is optional.
                Wizard.Get<TextBox>(nc, "dns2TextBox").Text = Wizard.Get<TextBox>(nc, "dns1TextBox").Text;
                w.Next();
                Assert.Equal("Preferred and Alternate DNS Servers cannot be the same value.", Wizard.Get<Label>(nc, "errLabel").Text);
                Wizard.Get<TextBox>(nc, "dns2TextBox").Text = "";
                w.Next();
                Assert.False(SharedData.networkSettings.useDHCP);
                Assert.Equal("127.0.0.60", SharedData.networkSettings.ip);
                Assert.Equal("127.0.0.1", SharedData.networkSettings.gateway);

                Assert.IsType<ProxyControl>(w.Current);
                // The proxy is off by default, and the first Next stores useProxy false.
                Assert.False(Wizard.Get<CheckBox>(w.Current, "proxyCheckBox").Checked);
                w.Next();
                Assert.False(SharedData.proxySettings.useProxy);
                w.Back();
                Wizard.Get<CheckBox>(w.Current, "proxyCheckBox").Checked = true;
                // Turning on the proxy without a server and port is refused, and the wizard stays
                // on the proxy screen.
                w.Next();
                Assert.IsType<ProxyControl>(w.Current);
                Assert.Equal("Please enter the proxy server and port.", Wizard.Get<Label>(w.Current, "errLabel").Text);
                Wizard.Get<TextBox>(w.Current, "serverTextBox").Text = "proxy.lab.local";
                Wizard.Get<TextBox>(w.Current, "portTextBox").Text = "3128";
                Wizard.Get<TextBox>(w.Current, "userTextBox").Text = "puser";
                Wizard.Get<TextBox>(w.Current, "pwdTextBox").Text = "ppwd";
                // All four proxy fields are stored when Next is accepted, and the password is
                // included in proxySettings.
                w.Next();
                Assert.True(SharedData.proxySettings.useProxy);
                Assert.Equal("ppwd", SharedData.proxySettings.pwd);

                Assert.IsType<VerifyHyperVControl>(w.Current);
                // On Verify Settings the Next button's label becomes "Install >".
                Assert.Equal("Install >", w.Wc.GetNextButton().Text);
                List<string> summary = Summary(w);
                Assert.Contains("Device ID: I2-1001 (Cyber Hawk)", summary);
                Assert.Contains("Install Folder: " + folder, summary);
                // The disk path is the install folder, a backslash, the appliance id and ".vhdx".
                // The backslash is used even though the folder is written with forward slashes.
                Assert.Contains("Hard Disk: " + folder + "\\I2-1001.vhdx", summary);
                Assert.Contains("Switch: Inspector External [Ethernet 2]", summary);
                Assert.Contains("Protocol: Static", summary);
                Assert.Contains("IP Address: 127.0.0.60", summary);
                Assert.Contains("Server: proxy.lab.local", summary);
                Assert.Contains("Port: 3128", summary);
                Assert.Contains("User: puser", summary);
            }
        }

        [Fact]
        public void VerifySummariesForVmwareAndCustom()
        {
            using (Wizard w = DownloadTests.ToDownload(DownloadTests.NewFolder()))
            {
                w.Next();
                w.Next();
                w.Next();
                Assert.IsType<VerifyHyperVControl>(w.Current);
                List<string> summary = Summary(w);
                Assert.Contains("Server: 127.0.0.1", summary);
                Assert.Contains("Resource: Cluster1 (Cluster)", summary);
                Assert.Contains("Datastore: datastore1 (412.5 free out of 931.25)", summary);
                Assert.Contains("Network: VM Network", summary);
                Assert.Contains("Protocol: DHCP", summary);
                Assert.Contains("Enabled: False", summary);
                // This path has no install folder, so the summary has no Install Folder row.
                Assert.DoesNotContain(summary, s => s.StartsWith("Install Folder"));
            }

            // On the custom target only an IP address is entered, and the summary then shows an
            // "NDA IP Address" row and no Protocol row.
            using (Wizard w = SignInTests.ToCredentials("custom"))
            {
                SignInTests.SignIn(w, "tester@example.com", "Secret#1");
                w.Next();
                Wizard.Get<TextBox>(w.Current, "ipTextBox").Text = "127.0.0.31";
                w.Next();
                w.Next();
                Assert.IsType<VerifyHyperVControl>(w.Current);
                List<string> summary = Summary(w);
                Assert.Contains("NDA IP Address: 127.0.0.31", summary);
                Assert.DoesNotContain(summary, s => s.StartsWith("Protocol"));
            }
        }
    }
}
