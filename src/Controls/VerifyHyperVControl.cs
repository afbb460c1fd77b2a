/*
 * Builds a read-only summary of the chosen settings each time the screen is shown. It clears its
 * controls and fills a new three-column TableLayoutPanel, where headers span all columns and data
 * rows put the key in column 1 and the value in column 2. The sections follow
 * SharedData.virtualizationTarget: "custom" shows only the device and its IP, "vmware" shows
 * server, resource, datastore and network, and any other value shows the Hyper-V disk and switch.
 * Network settings follow for every target except custom, and proxy settings always appear. The
 * Next button reads "Install >", and moving on disables Back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Inspector2Installer.Controls
{
    public partial class VerifyHyperVControl : Inspector2Installer.GenericWizard.WizardScreen
    {
        public VerifyHyperVControl()
        {
            InitializeComponent();

            InitWizardScreen(sn, "Verify Settings");
        }

        string sn = "Verify Settings (All)";

        /// <summary>
        /// Fonts shared by every label the row helpers create, built once per control rather than
        /// once per row.
        /// </summary>
        Font headerFont = new Font("Microsoft Sans Serif", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        Font keyFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        Font valueFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

        /// <summary>
        /// Rebuilt in every SetControls call. The row helpers write into whichever table is
        /// current.
        /// </summary>
        TableLayoutPanel tableLayoutPanel = null;

        public void SetControls()
        {
            screenCompleted = true;

            wizardControl.SetNextButtonText("Install >");

            // Removes and releases the previous table so repeated visits do not stack summaries.
            if (tableLayoutPanel != null)
                tableLayoutPanel.Dispose();
            Controls.Clear();


            tableLayoutPanel = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 3 };
            // Column 0 is a fixed 30-pixel indent that holds only headers and spacer labels, so
            // keys and values appear indented under their header.
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30));
            tableLayoutPanel.Location = new Point(3, 0);
            this.Controls.Add(tableLayoutPanel);

            AddHeaderRow("Device Configuration");

            AddDataRow("Device ID:", ApplianceIdControl.GetApplianceDisplayName(SharedData.appliance));
            // Install Folder is listed only for Hyper-V.
            if (SharedData.virtualizationTarget == "hyperv")
                AddDataRow("Install Folder:", SharedData.installDir);

            AddEmptyRow();

            // Manual setup shows only the IP and skips the VM and network sections.
            if (SharedData.virtualizationTarget == "custom")
            {
                AddHeaderRow("Custom Settings");

                AddDataRow("NDA IP Address:", SharedData.vmIp);
            }
            else
            {
                if (SharedData.virtualizationTarget == "vmware")
                {
                    AddHeaderRow("VMware Settings");

                    AddDataRow("Server:", SharedData.vmwareServer);
                    AddDataRow("Resource:", SharedData.vmwareSelectedResourceNode.ToString());
                    AddDataRow("Datastore:", SharedData.vmwareSelectedDatastore.ToString());
                    AddDataRow("Network:", SharedData.vmwareSelectedPortGroupExternal);
                }
                else
                {
                    AddHeaderRow("Virtual Machine");

                    // For example, installDir "C:\VMs" and appliance Id "abc" give
                    // "C:\VMs\abc.vhdx".
                    AddDataRow("Hard Disk:", SharedData.installDir + "\\" + SharedData.appliance.Id + ".vhdx");
                    AddDataRow("Switch:", SharedData.externalVirtualSwitch);
                }

                AddEmptyRow();

                AddHeaderRow("Network Settings");

                if (SharedData.networkSettings.useDHCP)
                {
                    AddDataRow("Protocol:", "DHCP");
                }
                else
                {
                    AddDataRow("Protocol:", "Static");

                    AddDataRow("IP Address:", SharedData.networkSettings.ip);
                    AddDataRow("Netmask:", SharedData.networkSettings.netmask);
                    AddDataRow("Gateway:", SharedData.networkSettings.gateway);

                    string dnsEntries = SharedData.networkSettings.dns1;
                    if (SharedData.networkSettings.dns2 != "")
                        dnsEntries += ", " + SharedData.networkSettings.dns2;

                    AddDataRow("DNS:", dnsEntries);
                }
            }

            AddEmptyRow();

            AddHeaderRow("Proxy Settings");

            if (!SharedData.proxySettings.useProxy)
            {
                AddDataRow("Enabled:", "False");
            }
            else
            {
                AddDataRow("Enabled:", "True");

                AddDataRow("Server:", SharedData.proxySettings.server);
                AddDataRow("Port:", SharedData.proxySettings.port);
                // The User row is left out when the proxy user is empty.
                if (SharedData.proxySettings.user != "")
                    AddDataRow("User:", SharedData.proxySettings.user);
            }


            // screenCompleted is set true at the top of this method and nothing in it clears it,
            // so the first branch runs.
            if (screenCompleted)
            {
                wizardControl.SetWizardButtons(true, true, true);
                SetImageIndex(0);
            }
            else
            {
                wizardControl.SetWizardButtons(true, false, true);
                SetImageIndex(-1);
            }
        }

        private void AddHeaderRow(string text)
        {
            // Each helper increments RowCount and adds its labels at the new count. Starting from
            // 0, rows therefore land at indexes 1, 2, 3 and so on.
            tableLayoutPanel.RowCount++;

            var l = new Label() { Text = text, ForeColor = Color.Navy, AutoSize = true, Font = headerFont };
            l.Margin = new Padding(2);
            tableLayoutPanel.Controls.Add(l, 0, tableLayoutPanel.RowCount);
            // Spanning all three columns lets the header start at the left edge, outside the
            // indent used by data rows.
            tableLayoutPanel.SetColumnSpan(l, 3);
        }

        private void AddDataRow(string key, string value)
        {
            tableLayoutPanel.RowCount++;

            var l = new Label() { Text = key, ForeColor = Color.Black, AutoSize = true, Font = keyFont };
            l.Margin = new Padding(2);

            var l2 = new Label() { Text = value, ForeColor = Color.Black, AutoSize = true, Font = valueFont };
            l2.Margin = new Padding(2);

            tableLayoutPanel.Controls.Add(l, 1, tableLayoutPanel.RowCount);
            tableLayoutPanel.Controls.Add(l2, 2, tableLayoutPanel.RowCount);
        }

        private void AddEmptyRow()
        {
            tableLayoutPanel.RowCount++;

            var l = new Label() { Text = "", ForeColor = Color.Black, AutoSize = true, Font = valueFont };

            // An empty label keeps a blank spacer row between sections.
            tableLayoutPanel.Controls.Add(l, 0, tableLayoutPanel.RowCount);
        }

        public override bool OnShow()
        {
            wizardControl.EnableButton(sn);

            sectionLabel.Font = boldFont;

            SetControls();

            return base.OnShow();
        }

        /// <summary>
        /// Disables Back before moving on, so the user cannot go back to this screen once
        /// installing starts.
        /// </summary>
        public override bool OnNext()
        {
            wizardControl.SetBackButtonAppearance(true, false);
            return base.OnNext();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SetControls();
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            SetControls();
        }
    }
}
