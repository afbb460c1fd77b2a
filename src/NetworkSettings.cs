/*
 * Holds the appliance network choices; useDHCP starts true and the static address fields start
 * empty.
 */
using System.Windows.Forms;

namespace Inspector2Installer
{
    public class NetworkSettings
    {
        public bool useDHCP = true;
        public string ip = "";
        public string netmask = "";
        public string gateway = "";
        public string dns1 = "";
        public string dns2 = "";
    }
}
