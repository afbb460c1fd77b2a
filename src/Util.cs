/*
 * Small helpers shared by the screens and the install code: cutting text at a marker, keeping
 * lists free of repeats, enciphering text, running a program and collecting its output, and the
 * commands that open a PowerCLI session on the VMware server.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Inspector2Installer
{
    public static class Util
    {
        /// <summary>
        /// The text before the first marker, or "" when the marker is not in the text.
        /// </summary>
        public static string GetStringBefore(string text, string marker)
        {
            int i = text.IndexOf(marker);
            return i < 0 ? "" : text.Substring(0, i);
        }

        /// <summary>
        /// The text after the first marker, or "" when the marker is not in the text.
        /// </summary>
        public static string GetStringAfter(string text, string marker)
        {
            int i = text.IndexOf(marker);
            return i < 0 ? "" : text.Substring(i + marker.Length);
        }

        public static void AddToUniqueList(List<string> list, string value)
        {
            if (!list.Contains(value))
            {
                list.Add(value);
            }
        }

        public static string GetCipher(string text)
        {
            return EncryptionUtil.Encrypt(text);
        }

        /// <summary>
        /// Runs the program, waits for it to end and returns its trimmed standard output; its
        /// trimmed error output goes to error.
        /// </summary>
        public static string RunCommand(string program, string arguments, ref string error)
        {
            ProcessStartInfo psi = new ProcessStartInfo(program, arguments);
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;

            using (Process p = Process.Start(psi))
            {
                System.Threading.Tasks.Task<string> err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                error = err.Result.Trim();
                return output.Trim();
            }
        }

        /// <summary>
        /// Adds the three commands that load PowerCLI the way the requirements check found it,
        /// accept the server's certificate and connect to SharedData.vmwareServer. Callers read
        /// their own results from index 3 on; -Password comes last so that logged commands can be
        /// cut there.
        /// </summary>
        public static void AddPowershellConnectCommands(List<PsCmd> cmds)
        {
            if (SharedData.vmwareUsingModules)
            {
                cmds.Add(new PsCmd("Import-Module VMware.VimAutomation.Core"));
            }
            else
            {
                cmds.Add(new PsCmd("Add-PSSnapin -Name VMware.VimAutomation.Core"));
            }

            cmds.Add(new PsCmd("Set-PowerCLIConfiguration -InvalidCertificateAction Ignore -Confirm:$false"));
            cmds.Add(new PsCmd("Connect-VIServer -Server '" + InstallHelper.PsQuote(SharedData.vmwareServer) + "' -User '" + InstallHelper.PsQuote(SharedData.vmwareUser) + "' -Password '" + InstallHelper.PsQuote(SharedData.vmwarePwd) + "'"));
        }
    }
}
