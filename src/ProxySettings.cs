/*
 * Holds proxy choices as strings (server, port, user, password); useProxy starts true.
 */
using System.Windows.Forms;

namespace Inspector2Installer
{
    public class ProxySettings
    {
        public bool useProxy = true;
        public string server = "";
        public string port = "";
        public string user = "";
        public string pwd = "";
    }
}
