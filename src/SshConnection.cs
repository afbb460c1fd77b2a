/*
 * Runs single commands on a remote host over SSH with password authentication on port 22, opening
 * and disposing a fresh connection for every call.
 */
using Renci.SshNet;
using System;

namespace Inspector2Installer
{
    public class SshConnection
    {
        private string _user = "";
        private string _pwd = "";
        private string _host = "";

        public SshConnection(string host, string user, string pwd)
        {
            _host = host;
            _user = user;
            _pwd = pwd;
        }

        /// <summary>
        /// Runs a command over SSH. Returns any blocking errors.
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="output"></param>
        /// <param name="error"></param>
        public void RunCmd(string cmd, ref string output, ref string error)
        {
            // Both refs are cleared first; on success, output holds the command's trimmed standard
            // output. A failed connect or run leaves output empty and puts the exception message
            // in error. The command's own error output and exit status are not examined.
            try
            {
                output = "";
                error = "";

                using (var client = new SshClient(_host, 22, _user, _pwd))
                {
                    client.Connect();
                    var testCmd = client.RunCommand(cmd);
                    output = testCmd.Result.Trim();
                }
            }

            catch (Exception ex)
            {
                error = ex.Message;
            }
        }
    }
}
