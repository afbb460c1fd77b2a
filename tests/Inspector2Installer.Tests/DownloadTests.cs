/*
 * Drives the wizard down the VMware path to the Download VMs screen with a fresh temporary folder
 * as the target, then checks what the screen does with it. Each test starts from a lab reset. The
 * tests check four cases: the first download lands with the expected checksum and leaves no
 * temporary file; a stale image is caught and fetched again; a failed write leaves the old file
 * untouched; and a missing package keeps the screen open with a red error. A last test checks that
 * Browse takes the chosen folder and tests it again.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Inspector2Installer.Controls;
using Xunit;

namespace Inspector2Installer.Tests
{
    [Collection("lab")]
    public class DownloadTests
    {
        private readonly Lab lab;

        public DownloadTests(Lab lab)
        {
            this.lab = lab;
            // xUnit builds a new instance of this class for every test, so each test begins with
            // the lab reset.
            lab.Reset();
        }

        public static string NewFolder()
        {
            // The "N" form of a GUID is 32 hex digits with no hyphens, so every call gets its own
            // empty folder and no test sees another's image.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "i2-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>Takes the VMware path to the Download VMs screen, downloading into folder.</summary>
        public static Wizard ToDownload(string folder)
        {
            Wizard w = VmwareTests.ToServer();
            VmwareTests.Connect(w);
            TreeView tree = Wizard.Get<TreeView>(w.Current, "treeView");
            tree.SelectedNode = VmwareTests.Node(tree, "Cluster1 (Cluster)");
            w.Next();
            // Set before the second Next, so the Download VMs screen is reached with folder as its
            // target.
            SharedData.downloadDir = folder;
            w.Next();
            Assert.IsType<DownloadVmsControl>(w.Current);
            return w;
        }

        private static string Status(Wizard w)
        {
            return Wizard.Get<Label>(w.Screen<DownloadVmsControl>(), "statusLabel").Text;
        }

        [Fact]
        public void NextDownloadsTheImageFromTheBucketAndChecksIt()
        {
            string folder = NewFolder();
            using (Wizard w = ToDownload(folder))
            {
                Assert.Equal("The install image does not exist. Clicking Next will download the latest image.", Status(w));
                w.Next();
                Assert.Equal("Downloaded", Status(w));
                string image = Path.Combine(folder, "Inspector2-VMware.ova");
                Assert.Equal(SharedData.bundleChksumVmware, NdChkSum.GetChksum(image, 2000));
                // A successful download must not leave NDApplianceSetupFiles2.tmp behind; the
                // later step makes a directory with this name to stop the download from writing.
                Assert.False(File.Exists(Path.Combine(folder, "NDApplianceSetupFiles2.tmp")));
                Assert.IsType<NetworkControl>(w.Current);

                // The right image passes at once; a stale one is downloaded again.
                w.Back();
                Assert.Equal("Downloaded", Status(w));
                File.WriteAllText(image, "stale image");
                // Overwriting the image with wrong bytes and then calling SetControls by
                // reflection makes the screen check the file again without leaving it.
                Wizard.Call(w.Current, "SetControls");
                Assert.StartsWith("The downloaded image does not match", Status(w));
                // A download that cannot be written leaves the image as it was.
                string tmp = Directory.CreateDirectory(Path.Combine(folder, "NDApplianceSetupFiles2.tmp")).FullName;
                w.Next();
                Assert.Equal("stale image", File.ReadAllText(image));
                Assert.True(Wizard.Get<Label>(w.Current, "errLabel").Visible);
                // Removing the directory lets the next Next download the image, pass the checksum
                // and move on to the network screen.
                Directory.Delete(tmp);
                w.Next();
                Assert.IsType<NetworkControl>(w.Current);
                Assert.Equal(SharedData.bundleChksumVmware, NdChkSum.GetChksum(image, 2000));
            }
        }

        [Fact]
        public void AFailingDownloadStaysOnTheScreenInRed()
        {
            using (Wizard w = ToDownload(NewFolder()))
            {
                // A package name that the download site does not have, so Next must stay on this
                // screen with "does not exist" in the error label.
                SharedData.installPackage = "Inspector2-Missing.ova";
                w.Next();
                Assert.IsType<DownloadVmsControl>(w.Current);
                Label err = Wizard.Get<Label>(w.Current, "errLabel");
                Assert.True(err.Visible);
                Assert.Contains("does not exist", err.Text);
            }
        }

        [Fact]
        public void BrowseTakesTheChosenFolderAndRetestsIt()
        {
            string folder = NewFolder();
            string first = NewFolder();
            using (Wizard w = ToDownload(first))
            {
                w.Next();
                // Copying the image downloaded into first gives folder a good image already, so
                // the screen should show "Downloaded" as soon as it switches to folder.
                File.Copy(Path.Combine(first, "Inspector2-VMware.ova"), Path.Combine(folder, "Inspector2-VMware.ova"));
                w.Back();
                // w.Folder is set before the Browse handler is called, and messages are pumped for
                // 500 ms before the checks read the results.
                w.Folder = folder;
                Wizard.Call(w.Current, "browseButton_Click", null, EventArgs.Empty);
                Wizard.Pump(500);
                Assert.Equal(folder, SharedData.downloadDir);
                Assert.Equal(folder, Wizard.Get<TextBox>(w.Current, "downloadTextBox").Text);
                Assert.Equal("Downloaded", Status(w));
            }
        }
    }
}
