/*
 * Tests the credentials and Appliance ID screens: signing in, refused logins, choosing an
 * appliance, and the package and update site that each choice stores in SharedData. ToCredentials
 * picks a target on the first screen and presses Next until the Credentials screen is current.
 * SignIn fills that screen and presses Next, and Error reads its error label. Other test files use
 * these helpers as steps, and the constructor resets the lab before each test.
 */
using System.Linq;
using System.Windows.Forms;
using Inspector2Installer.Controls;
using Xunit;

namespace Inspector2Installer.Tests
{
    [Collection("lab")]
    public class SignInTests
    {
        public SignInTests(Lab lab)
        {
            lab.Reset();
        }

        /// <summary>Starts the wizard on the given target and moves to the Credentials screen.</summary>
        public static Wizard ToCredentials(string target, params string[] args)
        {
            // Only the caller's switches are passed, so unlike the Hyper-V helper this starts
            // without "-devmode".
            Wizard w = new Wizard(args);
            // The radio button is found by name, built as the target plus "RadioButton"; for
            // example "vmw" gives "vmwRadioButton".
            Wizard.Get<RadioButton>(w.Screen<TargetControl>(), target + "RadioButton").Checked = true;
            // The loop has no limit, so it depends on every screen before Credentials accepting
            // Next.
            while (!(w.Current is CredentialsControl))
            {
                w.Next();
            }
            return w;
        }

        /// <summary>
        /// Fills both fields and presses Next, and callers then check Current to see whether the
        /// sign-in was accepted.
        /// </summary>
        internal static void SignIn(Wizard w, string user, string pwd)
        {
            CredentialsControl cc = w.Screen<CredentialsControl>();
            Wizard.Get<TextBox>(cc, "userTextBox").Text = user;
            Wizard.Get<TextBox>(cc, "pwdTextBox").Text = pwd;
            w.Next();
        }

        public static string Error(Wizard w)
        {
            return Wizard.Get<Label>(w.Screen<CredentialsControl>(), "errLabel").Text;
        }

        [Fact]
        public void SignInListsTheAccountsUnactivatedInspector2Appliances()
        {
            using (Wizard w = ToCredentials("custom"))
            {
                SignIn(w, "tester@example.com", "Secret#1");
                Assert.IsType<ApplianceIdControl>(w.Current);
                ListBox list = Wizard.Get<ListBox>(w.Current, "listBox1");
                // Each list entry reads "id (name)". The first entry is preselected and its
                // appliance is already stored before any Next.
                Assert.Equal(new[] { "I2-1001 (Cyber Hawk)", "I2-1002 (Inspector)", "I2-1003 (Reporter)" }, list.Items.Cast<string>().ToArray());
                Assert.Equal("I2-1001", SharedData.appliance.Id);
            }
        }

        [Fact]
        public void EnterInThePasswordBoxSignsIn()
        {
            using (Wizard w = ToCredentials("custom"))
            {
                CredentialsControl cc = w.Screen<CredentialsControl>();
                Wizard.Get<TextBox>(cc, "userTextBox").Text = "tester@example.com";
                Wizard.Get<TextBox>(cc, "pwdTextBox").Text = "Secret#1";
                // Wizard.Call runs the password box's KeyDown handler with Enter directly, and the
                // message loop is then pumped for a short time before the screen is checked.
                Wizard.Call(cc, "pwdTextBox_KeyDown", null, new KeyEventArgs(Keys.Enter));
                Wizard.Pump(200);
                Assert.IsType<ApplianceIdControl>(w.Current);
                Assert.Equal(3, SharedData.applianceList.Count);
            }
        }

        [Fact]
        public void WrongPasswordNoApplianceAndBlankFieldsAreRefused()
        {
            using (Wizard w = ToCredentials("custom"))
            {
                // Next stays disabled while the user and password boxes are empty.
                Assert.False(w.Wc.GetNextButton().Enabled);

                SignIn(w, "tester@example.com", "wrong");
                Assert.IsType<CredentialsControl>(w.Current);
                Assert.Equal("Invalid login and password.", Error(w));

                // An account that has no unactivated appliances is refused with a message of its
                // own.
                SignIn(w, "empty@example.com", "Secret#2");
                Assert.IsType<CredentialsControl>(w.Current);
                Assert.Equal("No available Appliance IDs are associated with this account.", Error(w));

                // Clearing just the password disables Next again.
                Wizard.Get<TextBox>(w.Current, "pwdTextBox").Text = "";
                Assert.False(w.Wc.GetNextButton().Enabled);
            }
        }

        [Fact]
        public void ApplianceChoiceSetsThePackageAndTheUpdateSite()
        {
            // The "-showupdatesites" switch makes the update-site panel visible. Without it, the
            // panel stays hidden, as the last test checks.
            using (Wizard w = ToCredentials("vmw", "-showupdatesites"))
            {
                SignIn(w, "tester@example.com", "Secret#1");
                // The VMware path passes its requirements screen only once PowerCLI is found.
                Assert.IsType<ApplianceIdControl>(w.Current);
                ApplianceIdControl aic = (ApplianceIdControl)w.Current;
                Assert.True(Wizard.Get<Panel>(aic, "updateSitePanel").Visible);
                // Index 1 selects the second appliance. On the VMware path this sets the .ova
                // package and the VMware bundle checksum along with the auto-update choice and the
                // site.
                Wizard.Get<ListBox>(aic, "listBox1").SelectedIndex = 1;
                Wizard.Get<CheckBox>(aic, "updateCheckBox").Checked = true;
                Wizard.Get<RadioButton>(aic, "betaRadioButton").Checked = true;
                w.Next();
                Assert.Equal("I2-1002", SharedData.appliance.Id);
                Assert.Equal("Inspector2-VMware.ova", SharedData.installPackage);
                Assert.Equal(SharedData.bundleChksumVmware, SharedData.bundleChksum);
                Assert.True(SharedData.autoUpdate);
                Assert.Equal("beta", SharedData.updateSite);
                Assert.IsType<VmwareServerControl>(w.Current);
            }
        }

        [Fact]
        public void AnIdThatIsAlreadyAVmNameIsRefused()
        {
            using (Wizard w = ToCredentials("custom"))
            {
                SignIn(w, "tester@example.com", "Secret#1");
                Assert.False(Wizard.Get<Panel>(w.Current, "updateSitePanel").Visible);
                Assert.Equal("Inspector2-HyperV.zip", SharedData.installPackage);
                // Adding the selected id to the known VM names makes Next refuse with exactly one
                // dialog, recorded as "title: message".
                SharedData.vms.Add("I2-1001");
                w.Next();
                Assert.IsType<ApplianceIdControl>(w.Current);
                Assert.StartsWith("Virtual Machine Already Exists: Selected Appliance ID is already the name of a Virtual Machine", w.Dialogs.Single());
            }
        }
    }
}
