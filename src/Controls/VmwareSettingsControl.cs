/*
 * Lets the user pick a datastore and a target resource from what the server screen collected into
 * SharedData. RefreshControlsIfNeeded rebuilds the datastore list and resource tree only when the
 * server screen has set vmwareRebuildResourceTree, so moving Back and Next without a new login
 * keeps the user's choices. SetControls checks the selected tree node and, when it passes, stores
 * the chosen datastore and node in SharedData.
 */
namespace Inspector2Installer.Controls
{
    using Inspector2Installer.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Inspector2Installer;
    using Inspector2Installer.Data;

    public class VmwareSettingsControl : GenericWizard.WizardScreen
    {
        private Panel rpPanel;
        private Label errLabel;
        private TreeView treeView;
        private Label label6;
        private ComboBox dsComboBox;
        private Label label1;
        private string sn = "VMware VM Settings";        // Make sure this name is the same as the corresponding wizard screen.
        private IContainer components = null;

        public VmwareSettingsControl()
        {
            InitializeComponent();
            InitWizardScreen(sn);
            errLabel.Text = "";
        }

        public override bool OnShow()
        {
            wizardControl.EnableButton(sn);
            this.sectionLabel.Font = boldFont;
            wizardControl.SetNextButtonText("Next >");
            RefreshControlsIfNeeded();
            SetControls();
            return base.OnShow();
        }

        /// <summary>
        /// Runs after every tree selection and on each show. The checks run in order and each
        /// failing one overwrites the message, so the last failure is the one shown. For example, a
        /// node of the wrong type whose VmAlreadyExists check is also true shows the VM message.
        /// </summary>
        public void SetControls()
        {
            if (wizardControl == null) return;

            bool enableNextButton = true;
            ResourceNode r = null;
            errLabel.Text = "";
            if (treeView.SelectedNode == null)
            {
                errLabel.Text = "Please select a Resource.";
                enableNextButton = false;
            }
            else
            {
                // Every tree node built on this screen carries its ResourceNode in Tag.
                r = treeView.SelectedNode.Tag as ResourceNode;
                if (r.resourceType != RESOURCE_TYPE.VMHost && 
                    r.resourceType != RESOURCE_TYPE.ResourcePool &&
                    r.resourceType != RESOURCE_TYPE.Cluster)
                {
                    errLabel.Text = "Selected Resource must be a VMHost, Resource Pool, or Cluster.";
                    enableNextButton = false;
                }
            }

            // The host and existing-VM checks run for any selected node, even one already rejected
            // for its type.
            if (r != null)
            {
                ResourceNode rh = r.GetVMHostNode();
                if (rh == null)
                {
                    errLabel.Text = "No VMHost associated with the selected resource.";
                    enableNextButton = false;
                }
                if (r.VmAlreadyExists(SharedData.appliance.Id))
                {
                    errLabel.Text = "A VM with the selected Appliance ID already exists in the selected resource.";
                    enableNextButton = false;
                }
            }

            if (dsComboBox.SelectedIndex < 0)
            {
                errLabel.Text = "No Datastores were detected.";
                enableNextButton = false;
            }

            if (enableNextButton)
            {
                // A datastore is selected here: RefreshControlsIfNeeded selects the first entry
                // whenever the list is not empty.
                SharedData.vmwareSelectedDatastore = dsComboBox.Items[dsComboBox.SelectedIndex] as VmwareDatastore;
                SharedData.vmwareSelectedResourceNode = r;
                wizardControl.SetWizardButtons(true, true, true);
            }
            else
            {
                wizardControl.SetWizardButtons(true, false, true);
            }

        }

        public override bool OnFinish()
        {
            SetImageIndex(0);
            this.sectionLabel.Font = normalFont;
            return true;
        }

        private void dsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SharedData.vmwareSelectedDatastore = dsComboBox.SelectedItem as VmwareDatastore;
        }

        /// <summary>
        /// Adds n and its children below parent, recursively. A resource pool named "Resources"
        /// gets no tree node of its own, and its children are attached straight to parent.
        /// </summary>
        private void AddNodeToTree(TreeNode parent, ResourceNode n)
        {
            // Get rid of the root "Resources" node that vmware adds to all resource pools.
            if (n.resourceType == Inspector2Installer.Data.RESOURCE_TYPE.ResourcePool &&
                n.name == "Resources")
            {
                foreach (ResourceNode x in n.subNodes)
                {
                    AddNodeToTree(parent, x);
                }
                return;
            }

            TreeNode c = new TreeNode();
            c.Text = n.ToString();
            c.Tag = n;
            parent.Nodes.Add(c);
            foreach (ResourceNode x in n.subNodes)
            {
                AddNodeToTree(c, x);
            }
        }

        /// <summary>
        /// Does nothing unless a new login has set the rebuild flag, and clears the flag once it
        /// has rebuilt.
        /// </summary>
        private void RefreshControlsIfNeeded()
        {
            if (!SharedData.vmwareRebuildResourceTree) return;

            dsComboBox.Items.Clear();
            foreach (VmwareDatastore ds in SharedData.vmwareDatastores)
            {
                dsComboBox.Items.Add(ds);
            }
            // The combo box is sorted, so index 0 is the first datastore by display text, not the
            // first one in SharedData.vmwareDatastores.
            if (dsComboBox.Items.Count > 0) dsComboBox.SelectedIndex = 0;

            SharedData.vmwareRebuildResourceTree = false;
            treeView.Nodes.Clear();
            foreach (ResourceNode r in SharedData.vmwareDatacenterResources)
            {
                TreeNode n = new TreeNode();
                n.Text = r.ToString();
                n.Tag = r;
                treeView.Nodes.Add(n);
                // A "Resources" pool directly below a datacenter is dropped by AddNodeToTree, which
                // hangs its children on the datacenter node.
                foreach (ResourceNode x in r.subNodes)
                {
                    AddNodeToTree(n, x);
                }
            }

            // The whole tree is expanded so every host, cluster and pool is visible without
            // clicking.
            treeView.ExpandAll();
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SetControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rpPanel = new System.Windows.Forms.Panel();
            this.errLabel = new System.Windows.Forms.Label();
            this.treeView = new System.Windows.Forms.TreeView();
            this.label6 = new System.Windows.Forms.Label();
            this.dsComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rpPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // rpPanel
            // 
            this.rpPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rpPanel.Controls.Add(this.errLabel);
            this.rpPanel.Controls.Add(this.treeView);
            this.rpPanel.Controls.Add(this.label6);
            this.rpPanel.Controls.Add(this.dsComboBox);
            this.rpPanel.Controls.Add(this.label1);
            this.rpPanel.Location = new System.Drawing.Point(18, -6);
            this.rpPanel.Name = "rpPanel";
            this.rpPanel.Size = new System.Drawing.Size(657, 523);
            this.rpPanel.TabIndex = 48;
            // 
            // errLabel
            // 
            this.errLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.errLabel.AutoSize = true;
            this.errLabel.ForeColor = System.Drawing.Color.Red;
            this.errLabel.Location = new System.Drawing.Point(86, 482);
            this.errLabel.Name = "errLabel";
            this.errLabel.Size = new System.Drawing.Size(29, 13);
            this.errLabel.TabIndex = 56;
            this.errLabel.Text = "Error";
            // 
            // treeView
            // 
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView.Location = new System.Drawing.Point(89, 33);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(528, 446);
            this.treeView.TabIndex = 55;
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 33);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 13);
            this.label6.TabIndex = 54;
            this.label6.Text = "Resource:";
            // 
            // dsComboBox
            // 
            this.dsComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dsComboBox.FormattingEnabled = true;
            this.dsComboBox.Location = new System.Drawing.Point(89, 6);
            this.dsComboBox.Name = "dsComboBox";
            this.dsComboBox.Size = new System.Drawing.Size(528, 21);
            this.dsComboBox.Sorted = true;
            this.dsComboBox.TabIndex = 47;
            this.dsComboBox.SelectedIndexChanged += new System.EventHandler(this.dsComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 46;
            this.label1.Text = "Datastore:";
            // 
            // VmwareSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.rpPanel);
            this.Name = "VmwareSettingsControl";
            this.Size = new System.Drawing.Size(692, 511);
            this.rpPanel.ResumeLayout(false);
            this.rpPanel.PerformLayout();
            this.ResumeLayout(false);
        }


    }
}
