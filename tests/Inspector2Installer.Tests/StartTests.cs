using System.Linq;
using Inspector2Installer.Controls;
using Xunit;

namespace Inspector2Installer.Tests
{
    [Collection("lab")]
    public class StartTests
    {
        private readonly Lab lab;

        public StartTests(Lab lab)
        {
            this.lab = lab;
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
                Assert.Equal(new[] { "Install Target", "Requirements (Hyper-V)", "Network Detective Credentials", "Appliance ID", "Download VMs",
                    "Install Folder", "Virtual Switches", "Network Settings", "Proxy Settings (optional)", "Verify Settings", "Install" }, w.SideList);
            }
        }
    }
}
