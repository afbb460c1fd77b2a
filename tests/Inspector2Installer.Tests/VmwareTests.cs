/*
 * Tests the VMware server, VM settings and network screens. ToServer and Connect get a wizard
 * connected to the lab server. The inventory read from the server must fill SharedData, build the
 * resource tree and store the choices made on each screen. Node and Flatten find a tree node by
 * its exact text. Some tests pass an edited inventory to lab.Reset to make the server report no
 * datastores, no hosts or clashing names.
 */
using System.Linq;
using System.Windows.Forms;
using Inspector2Installer.Controls;
using Inspector2Installer.Data;
using Xunit;

namespace Inspector2Installer.Tests
{
    [Collection("lab")]
    public class VmwareTests
    {
        private readonly Lab lab;

        public VmwareTests(Lab lab)
        {
            this.lab = lab;
            lab.Reset();
        }

        /// <summary>Signs in on the VMware path and stops on the VMware Server screen.</summary>
        public static Wizard ToServer()
        {
            Wizard w = SignInTests.ToCredentials("vmw");
            SignInTests.SignIn(w, "tester@example.com", "Secret#1");
            w.Next();
            Assert.IsType<VmwareServerControl>(w.Current);
            return w;
        }

        /// <summary>
        /// The default password is the one the lab server accepts. Any other value is expected to
        /// fail authentication.
        /// </summary>
        internal static void Connect(Wizard w, string pwd = "VCENTER_PASSWORD")
        {
            Wizard.Get<TextBox>(w.Current, "serverTextBox").Text = "127.0.0.1";
            Wizard.Get<TextBox>(w.Current, "userTextBox").Text = "administrator@vsphere.local";
            Wizard.Get<TextBox>(w.Current, "pwdTextBox").Text = pwd;
            w.Next();
        }

        /// <summary>
        /// Searches depth-first with each parent before its children. First throws if no node
        /// matches the text exactly.
        /// </summary>
        public static TreeNode Node(TreeView tree, string text)
        {
            return Flatten(tree.Nodes).First(n => n.Text == text);
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in Flatten(n.Nodes))
                {
                    yield return c;
                }
            }
        }

        [Fact]
        public void ConnectReadsTheServerAndTheChoicesAreStored()
        {
            using (Wizard w = ToServer())
            {
                Connect(w);
                Assert.IsType<VmwareSettingsControl>(w.Current);
                // Each datastore is shown as "name (free free out of capacity)".
                Assert.Equal(new[] { "datastore1 (412.5 free out of 931.25)", "datastore2 (120.75 free out of 465.5)" },
                    SharedData.vmwareDatastores.Select(d => d.ToString()).ToArray());
                // A name that contains a space, runs of spaces between fields, and values like
                // "132.0" all give "my store (132 free out of 233)", with the zero fractions
                // dropped.
                Assert.Equal("my store (132 free out of 233)", new VmwareDatastore("my store   132.0  233.0 true VMFS-5.81").ToString());
                Assert.Equal(new[] { "vmnic0", "vmnic1" }, SharedData.vmwarePhysicalNics);
                Assert.Equal(new[] { "VM Network", "Lab Network" }, SharedData.vmwarePortGroupsWithNics);
                Assert.Equal("16", SharedData.vmwareCpuLogicalProcessors);
                Assert.Contains("VMware ESXi", SharedData.vmwareVersion);

                TreeView tree = Wizard.Get<TreeView>(w.Current, "treeView");
                // Datacenters are the roots, with clusters below them, and hosts and resource
                // pools below the clusters.
                Assert.Equal(new[] { "DC-East (DataCenter)", "DC-West (DataCenter)" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                Assert.Equal(new[] { "Cluster1 (Cluster)" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                Assert.Equal(new[] { "esx1.lab.local (VMHost)", "esx2.lab.local (VMHost)", "Pool1 (ResourcePool)" },
                    tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                Assert.Equal(new[] { "esx3.lab.local (VMHost)" }, tree.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());

                // A datacenter node is refused even though hosts sit deeper under it. Next stays
                // disabled until a node with an associated host is selected.
                tree.SelectedNode = tree.Nodes[0];
                Assert.Equal("No VMHost associated with the selected resource.", Wizard.Get<Label>(w.Current, "errLabel").Text);
                Assert.False(w.Wc.GetNextButton().Enabled);

                ComboBox ds = Wizard.Get<ComboBox>(w.Current, "dsComboBox");
                ds.SelectedIndex = 1;
                // Pool1 has no error, and GetVMHostNode resolves it to esx1.lab.local.
                tree.SelectedNode = Node(tree, "Pool1 (ResourcePool)");
                Assert.Equal("", Wizard.Get<Label>(w.Current, "errLabel").Text);
                w.Next();
                Assert.Equal("Pool1", SharedData.vmwareSelectedResourceNode.name);
                Assert.Equal("datastore2", SharedData.vmwareSelectedDatastore.name);
                Assert.Equal("esx1.lab.local", SharedData.vmwareSelectedResourceNode.GetVMHostNode().name);

                Assert.IsType<VmwareNetworkingControl>(w.Current);
                // The port-group list is cleared and then reloaded through the refresh link's
                // worker. The brief pump after the worker finishes lets the screen update.
                SharedData.vmwarePortGroupsWithNics.Clear();
                Wizard.Call(w.Current, "refreshLinkLabel_LinkClicked", null, null);
                System.ComponentModel.BackgroundWorker bgw = Wizard.Get<System.ComponentModel.BackgroundWorker>(w.Current, "bgw");
                Assert.True(Wizard.PumpUntil(() => !bgw.IsBusy));
                Wizard.Pump(200);
                // "VM Network" is the default external port group, and "Isolated" is not among the
                // choices.
                Assert.Equal("VM Network", SharedData.vmwareSelectedPortGroupExternal);
                ComboBox pg = Wizard.Get<ComboBox>(w.Current, "pgComboBox");
                Assert.DoesNotContain("Isolated", pg.Items.Cast<string>());
                pg.SelectedIndex = pg.Items.IndexOf("Lab Network");
                // This check proves the selection really moved off the first entry, so the value
                // stored after Next reflects the change.
                Assert.NotEqual(0, pg.SelectedIndex);
                w.Next();
                Assert.IsType<DownloadVmsControl>(w.Current);
                Assert.Equal("Lab Network", SharedData.vmwareSelectedPortGroupExternal);
            }
        }

        [Fact]
        public void BadLoginNoHostAndNoDatastoreAreReported()
        {
            using (Wizard w = ToServer())
            {
                // A refused login leaves the server screen current, so each later Connect retries
                // on the same screen against the lab after a reset.
                Connect(w, "wrong");
                Assert.IsType<VmwareServerControl>(w.Current);
                Assert.Contains("Authentication Failed", Wizard.Get<Label>(w.Current, "errLabel").Text);

                // The edited inventory has an empty datastores list.
                lab.Reset(RequirementsTests.Inventory("\"datastores\": [", "\"datastores\": [], \"unused\": ["));
                Connect(w);
                Assert.Equal("No Datastores were detected.", Wizard.Get<Label>(w.Current, "errLabel").Text);

                lab.Reset(RequirementsTests.Inventory("\"hosts\": [", "\"hosts\": [], \"unused\": ["));
                Connect(w);
                Assert.Equal("No VM Hosts were detected.", Wizard.Get<Label>(w.Current, "errLabel").Text);

                // Renaming a VM to the appliance id makes Connect fail with a message that names
                // the id.
                lab.Reset(RequirementsTests.Inventory("\"name\": \"vcsa\"", "\"name\": \"I2-1001\""));
                Connect(w);
                Assert.Equal("A Virtual Machine with the Appliance ID 'I2-1001' already exists.", Wizard.Get<Label>(w.Current, "errLabel").Text);
            }
        }

        [Fact]
        public void AHostNamedAsTheApplianceIsRefused()
        {
            // A host renamed to the appliance id makes selecting its datacenter fail, and Next
            // stays disabled.
            lab.Reset(RequirementsTests.Inventory("esx3.lab.local", "I2-1001"));
            using (Wizard w = ToServer())
            {
                Connect(w);
                TreeView tree = Wizard.Get<TreeView>(w.Current, "treeView");
                tree.SelectedNode = Node(tree, "DC-West (DataCenter)");
                Assert.Equal("A VM with the selected Appliance ID already exists in the selected resource.", Wizard.Get<Label>(w.Current, "errLabel").Text);
                Assert.False(w.Wc.GetNextButton().Enabled);
            }
        }

        [Fact]
        public void APoolDirectlyBelowADatacenterKeepsItsChildren()
        {
            // The edited inventory gives a pool a folder as its parent in place of a host and adds
            // Pool3 as that pool's child. Pool3 then appears directly under DC-West, next to esx3.
            lab.Reset(RequirementsTests.Inventory("\"parentId\": \"HostSystem-host-33\" }",
                "\"parentId\": \"Folder-group-h32\" }, { \"name\": \"Pool3\", \"id\": \"ResourcePool-resgroup-36\", \"parentId\": \"ResourcePool-resgroup-35\" }"));
            using (Wizard w = ToServer())
            {
                Connect(w);
                TreeView tree = Wizard.Get<TreeView>(w.Current, "treeView");
                Assert.Equal(new[] { "esx3.lab.local (VMHost)", "Pool3 (ResourcePool)" }, tree.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            }
        }
    }
}
