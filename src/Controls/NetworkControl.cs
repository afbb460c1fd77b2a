/*
 * Collects the deployment's network choice on a wizard page: either DHCP, or a static address,
 * mask, gateway and two DNS servers. The constructor pairs each address box with its label and
 * fills the mask list. OnShow enables the static fields to match the radio buttons and shows or
 * hides the address row by appliance kind. OnFinish trims and parses each entry and colours the
 * labels of failing ones. It writes SharedData.networkSettings only when every check passes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;

namespace Inspector2Installer.Controls
{
    public partial class NetworkControl : GenericWizard.WizardScreen
    {
        RadioButton dhcpRadioButton;
        Label ipLabel;
        TextBox ipTextBox;
        Panel ipPanel;
        ComboBox maskComboBox;
        Label maskLabel;
        Panel panel3;
        Label gwLabel;
        TextBox gwTextBox;
        Panel panel4;
        Label dns1Label;
        TextBox dns1TextBox;
        Panel panel5;
        TextBox dns2TextBox;
        Label label1;
        Label dns2Label;
        Panel panel6;
        Label errLabel;
        Panel staticPanel;
        RadioButton staticRadioButton;
        string sn = "Network Settings";

        public Dictionary<string, string> netmaskMapping = new Dictionary<string, string>();
        /// <summary>
        /// Keys each validated text box to the label that OnFinish turns dark red when that box
        /// fails; only these four boxes are ever checked.
        /// </summary>
        private Dictionary<Control, Control> textboxToLabelMapping = new Dictionary<Control, Control>();

        public NetworkControl()
        {
            InitializeComponent();
            InitWizardScreen(sn);
            // These pairs must exist before OnFinish runs, because it walks this dictionary rather
            // than the control tree.
            textboxToLabelMapping.Add(ipTextBox, ipLabel);
            textboxToLabelMapping.Add(gwTextBox, gwLabel);
            textboxToLabelMapping.Add(dns1TextBox, dns1Label);
            textboxToLabelMapping.Add(dns2TextBox, dns2Label);
            // Build must come first: PopulateNetMasks reads the dictionary and then selects index
            // 24, which throws unless the 33 entries are already present. A second call to
            // BuildNetmaskMapping would throw on the duplicate keys.
            BuildNetmaskMapping();
            PopulateNetMasks();

            if (Inspector2Installer.SharedData.debugMode)
            {
                staticRadioButton.Checked = false;
                ipTextBox.Text = "172.18.0.242";
                gwTextBox.Text = "172.18.0.193";
                dns1TextBox.Text = "172.18.0.23";
                dns2TextBox.Text = "172.18.0.27";
                // Index 18 picks the /18 entry, counting from /0 at index 0.
                maskComboBox.SelectedIndex = 18;
            }
        }
        public override bool OnShow()
        {
            wizardControl.EnableButton(sn);
            sectionLabel.Font = boldFont;
            wizardControl.SetNextButtonText("Next >");
            // The radio handlers run only on clicks, so a Checked value that was set in code is
            // applied to the static panel here.
            SetControls();

            // The address row is hidden for this target and for Detector and GDPR appliances;
            // Inspector keeps it but relabels it "Windows IP Address:".
            if (SharedData.virtualizationTarget == "linuxnda")
            {
                ipPanel.Visible = false;
            }
            else
            {
                if (SharedData.appliance.IsInspector)
                {
                    ipPanel.Visible = true;
                    ipLabel.Text = "Windows IP Address:";
                }
                else if (SharedData.appliance.IsDetector || SharedData.appliance.IsGdpr)
                {
                    ipPanel.Visible = false;
                }
                else
                {
                    ipPanel.Visible = true;
                    ipLabel.Text = "IP Address:";
                }
            }
            return base.OnShow();
        }
        /// <summary>
        /// Returns false and leaves SharedData unchanged when any required static entry fails;
        /// choosing DHCP always returns true.
        /// </summary>
        public override bool OnFinish()
        {
            if (staticRadioButton.Checked)
            {
                errLabel.Visible = false;
                string errString = "";
                foreach (Control c in staticPanel.Controls)
                {
                    if (c is Label)
                    {
                        c.ForeColor = System.Drawing.Color.Black;
                    }
                }

                if (staticRadioButton.Checked)
                {
                    foreach (KeyValuePair<Control, Control> pair in textboxToLabelMapping)
                    {
                        Control t = pair.Key;
                        // The trimmed text is written back to the box, so saved values carry no
                        // surrounding spaces and the DNS comparison below works on trimmed
                        // strings.
                        t.Text = t.Text.Trim();
                        if (!IsValidIP(t.Text))
                        {
                            // Skipped cases: an empty alternate DNS box, which is optional; the
                            // address box on Detector and GDPR appliances and on the linuxnda
                            // target, whose row OnShow hides;
                            // and a box named vmIpTextBox on report servers.
                            if (t.Text == "" && t.Name.ToLower().Contains("dns2"))
                                continue;
                            else if ((SharedData.appliance.IsDetector || SharedData.appliance.IsGdpr || SharedData.virtualizationTarget == "linuxnda") && t == ipTextBox)
                                continue;
                            else if (SharedData.appliance.IsReportServer && t.Name == "vmIpTextBox")
                                continue;

                            textboxToLabelMapping[t].ForeColor = System.Drawing.Color.DarkRed;
                            errString = "All values in RED must be in a valid IP Address form (xxx.xxx.xxx.xxx)";
                        }
                        else
                        {
                            textboxToLabelMapping[t].ForeColor = System.Drawing.Color.Black;
                        }
                    }
                    if (errString == "")
                    {
                        if (dns1TextBox.Text == dns2TextBox.Text)
                        {
                            dns1Label.ForeColor = System.Drawing.Color.DarkRed;
                            dns2Label.ForeColor = System.Drawing.Color.DarkRed;
                            errString = "Preferred and Alternate DNS Servers cannot be the same value.";
                        }
                    }
                }

                if (errString != "")
                {
                    errLabel.Text = errString;
                    errLabel.Visible = true;
                    SetImageIndex(-1);
                    return false;
                }
                SharedData.networkSettings.useDHCP = false;
                SharedData.networkSettings.ip = ipTextBox.Text;
                SharedData.networkSettings.gateway = gwTextBox.Text;
                SharedData.networkSettings.netmask = maskComboBox.Text;
                SharedData.networkSettings.dns1 = dns1TextBox.Text;
                SharedData.networkSettings.dns2 = dns2TextBox.Text;
            }
            else
            {
                // Only the flag changes; static values saved on an earlier pass stay in
                // networkSettings.
                SharedData.networkSettings.useDHCP = true;
            }
            sectionLabel.Font = normalFont;
            SetImageIndex(0);
            return true;
        }
        /// <summary>
        /// Attached to the button's Click event in the designer, not to CheckedChanged.
        /// </summary>
        void dhcpRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            SetControls();
        }
        void staticRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            SetControls();
        }
        /// <summary>
        /// Enables the whole static panel, and with it every box and the mask list inside, only
        /// while Static is chosen.
        /// </summary>
        private void SetControls()
        {
            staticPanel.Enabled = staticRadioButton.Checked;
        }
        /// <summary>
        /// Null or empty text returns false before parsing; otherwise the text must be four
        /// dot-separated parts that IPAddress.TryParse accepts.
        /// </summary>
        public static bool IsValidIP(string addr)
        {
            IPAddress ip;

            if (String.IsNullOrEmpty(addr))
                return false;

            return IPAddress.TryParse(addr, out ip) && addr.Split('.').Length == 4;
        }
        /// <summary>
        /// Adds the 33 masks /0 to /32 in ascending order; PopulateNetMasks and the fixed indexes
        /// in this class rely on that order.
        /// </summary>
        public void BuildNetmaskMapping()
        {
            netmaskMapping.Add("0.0.0.0 - /0 (The internet)", "0");
            netmaskMapping.Add("128.0.0.0 - /1", "1");
            netmaskMapping.Add("192.0.0.0 - /2", "2");
            netmaskMapping.Add("224.0.0.0 - /3", "3");
            netmaskMapping.Add("240.0.0.0 - /4", "4");
            netmaskMapping.Add("248.0.0.0 - /5", "5");
            netmaskMapping.Add("252.0.0.0 - /6", "6");
            netmaskMapping.Add("254.0.0.0 - /7", "7");
            netmaskMapping.Add("255.0.0.0 - /8 (Class A)", "8");
            netmaskMapping.Add("255.128.0.0 - /9", "9");
            netmaskMapping.Add("255.192.0.0 - /10", "10");
            netmaskMapping.Add("255.224.0.0 - /11", "11");
            netmaskMapping.Add("255.240.0.0 - /12", "12");
            netmaskMapping.Add("255.248.0.0 - /13", "13");
            netmaskMapping.Add("255.252.0.0 - /14", "14");
            netmaskMapping.Add("255.254.0.0 - /15", "15");
            netmaskMapping.Add("255.255.0.0 - /16 (Class B)", "16");
            netmaskMapping.Add("255.255.128.0 - /17", "17");
            netmaskMapping.Add("255.255.192.0 - /18", "18");
            netmaskMapping.Add("255.255.224.0 - /19", "19");
            netmaskMapping.Add("255.255.240.0 - /20", "20");
            netmaskMapping.Add("255.255.248.0 - /21", "21");
            netmaskMapping.Add("255.255.252.0 - /22", "22");
            netmaskMapping.Add("255.255.254.0 - /23", "23");
            netmaskMapping.Add("255.255.255.0 - /24 (Class C)", "24");
            netmaskMapping.Add("255.255.255.128 - /25", "25");
            netmaskMapping.Add("255.255.255.192 - /26", "26");
            netmaskMapping.Add("255.255.255.224 - /27", "27");
            netmaskMapping.Add("255.255.255.240 - /28", "28");
            netmaskMapping.Add("255.255.255.248 - /29", "29");
            netmaskMapping.Add("255.255.255.252 - /30", "30");
            netmaskMapping.Add("255.255.255.254 - /31", "31");
            netmaskMapping.Add("255.255.255.255 - /32", "32");
        }
        public void PopulateNetMasks()
        {
            foreach (KeyValuePair<string, string> pair in netmaskMapping)
            {
                maskComboBox.Items.Add(pair.Key);
            }
            maskComboBox.SelectedIndex = 24;
        }
    }
}
