/*
 * Describes one install step by code, name, message and notes, with success starting as "?".
 */
using System.Windows.Forms;

namespace Inspector2Installer
{
    public class Task
    {
        public string code = "";
        public string name = "";
        public string msg = "";
        public string success = "?";
        public string notes = "";
    }
}
