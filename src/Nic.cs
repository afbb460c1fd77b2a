/*
 * Holds one host network adapter's index, id, caption and IP address as strings.
 */
namespace Inspector2Installer
{
    public class Nic
    {
        public string ifIdx = "";
        public string id = "";
        public string caption = "";
        public string ip = "";
    }
}
