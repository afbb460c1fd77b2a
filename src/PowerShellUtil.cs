/*
 * Runs PowerShell text in-process through RunspaceInvoke and turns each output object into a
 * string. Every entry point first sets the execution policy to Unrestricted and imports the
 * hyper-v module when SharedData.virtualizationTarget is "hyperv". Errors are not returned as
 * data: if anything reached the error stream, the first record's message is thrown as an
 * Exception. RunCommands executes a batch of PsCmd objects in one session, stores each command's
 * output lines in its results list and reports its label through a BackgroundWorker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security.Principal;

namespace Inspector2Installer
{
    static class PowerShellUtil
    {
        // Get default culture PowerShell output
        public static List<string> RunScriptWithDefaultCulture(string scriptText)
        {
            List<string> ret = new List<string>();

            InitialSessionState sessionState = InitialSessionState.CreateDefault();
            Runspace runspace = RunspaceFactory.CreateRunspace(sessionState);
            runspace.Open();

            IList PSOutput;
            using (runspace)
            using (RunspaceInvoke scriptInvoker = new RunspaceInvoke())
            {
                scriptInvoker.Invoke("Set-ExecutionPolicy Unrestricted", null, out PSOutput);
                if (SharedData.virtualizationTarget == "hyperv")
                {
                    scriptInvoker.Invoke("import-module hyper-v", null, out PSOutput);
                }

                var results = scriptInvoker.Invoke(scriptText, null, out PSOutput);

                foreach (var result in results)
                {
                    ret.Add(result.ToString());
                }
            }

            // If we encounter any errors, bubble them up as exceptions.
            if (PSOutput.Count > 0)
            {
                PSObject obj = PSOutput[0] as PSObject;
                if (obj != null)
                {
                    ErrorRecord record = obj.BaseObject as ErrorRecord;
                    throw new Exception(record.Exception.Message);
                }
            }

            return ret;
        }

        // Uses default user culture for PowerShell output
        public static List<string> RunScript(string scriptText)
        {
            return RunScript(scriptText, null);
        }

        // Uses default user culture for PowerShell output
        public static List<string> RunScript(string scriptText, InstallHelper ih)
        {
            List<string> ret = new List<string>();

            // create Powershell runspace
            InitialSessionState sessionState = InitialSessionState.CreateDefault();
            Runspace runspace = RunspaceFactory.CreateRunspace(sessionState);

            // open it
            runspace.Open();

            // create a pipeline and feed it the script text
            IList PSOutput;
            using (runspace)
            using (RunspaceInvoke scriptInvoker = new RunspaceInvoke())
            {
                scriptInvoker.Invoke("Set-ExecutionPolicy Unrestricted", null, out PSOutput);
                string forceCultureNa = "";
                if (SharedData.virtualizationTarget == "hyperv")
                {
                    scriptInvoker.Invoke("import-module hyper-v", null, out PSOutput);
                    forceCultureNa = "import-module hyper-v; ";
                }

                // Also need to make sure cultur of POwerShell output is in en, et al
                forceCultureNa += @"[Threading.Thread]::CurrentThread.CurrentUICulture = 'en-US'; [Threading.Thread]::CurrentThread.CurrentCulture = 'en-US'; $env:PSModulePath=""$env:PSModulePath;c:\program files\windowspowershell\modules""; " + scriptText;
                try
                {
                    // Logs the full command text only when a helper is passed; a failure while
                    // logging is swallowed so it cannot stop the script.
                    if (ih != null)
                    {
                        ih.WriteToLog("PS CMD: " + forceCultureNa);
                    }
                }
                catch
                {

                }

                var results = scriptInvoker.Invoke(forceCultureNa, null, out PSOutput);

                foreach (var result in results)
                {
                    ret.Add(result.ToString());
                }
            }

            // check the other output streams (for example, the error stream)
            if (PSOutput.Count > 0)
            {
                // error records were written to the error stream.
                PSObject obj = PSOutput[0] as PSObject;
                if (obj != null)
                {
                    ErrorRecord record = obj.BaseObject as ErrorRecord;
                    throw new Exception(record.Exception.Message);
                }
            }

            return ret;
        }

        /// <summary>
        /// Static counter for log file names: successive calls in one process write ps-log-1.txt,
        /// ps-log-2.txt and so on to the current working directory.
        /// </summary>
        static int logCmdId = 1;
        /// <summary>
        /// First writes every command to the log file, cutting any command that contains "Password"
        /// with Util.GetStringBefore at "-Password " and trimming it. Commands then run in list
        /// order in one RunspaceInvoke, so state set by one is visible to the next. The first
        /// command that writes to the error stream throws, the commands after it never run, and
        /// earlier commands keep their results.
        /// </summary>
        public static void RunCommands(List<PsCmd> cmds, BackgroundWorker bgw)
        {
            // First write out a file of the commands we are running for logging/debugging
            string fn = "ps-log-" + logCmdId++ + ".txt";
            List<string> lines = new List<string>();

            foreach (PsCmd cmd in cmds)
            {
                // Take out anything that could be a password
                if (cmd.cmd.Contains("Password"))
                {
                    string s = Util.GetStringBefore(cmd.cmd, "-Password ").Trim();
                    lines.Add(s);
                }
                else
                {
                    lines.Add(cmd.cmd);
                }
            }

            System.IO.File.WriteAllLines(fn, lines);

            // create Powershell runspace
            Runspace runspace = RunspaceFactory.CreateRunspace();

            // open it
            runspace.Open();

            using (runspace)
            using (RunspaceInvoke scriptInvoker = new RunspaceInvoke())
            {
                // create a pipeline and feed it the scripts
                IList PSOutput;

                scriptInvoker.Invoke("Set-ExecutionPolicy Unrestricted", null, out PSOutput);
                if (SharedData.virtualizationTarget == "hyperv")
                {
                    scriptInvoker.Invoke("import-module hyper-v", null, out PSOutput);
                }

                foreach (PsCmd cmd in cmds)
                {
                    PSOutput.Clear();

                    try
                    {
                        // ReportProgress throws when the worker does not report progress; that
                        // failure and any other here are swallowed so progress can never interrupt
                        // the batch.
                        if (bgw != null && cmd.progressLabel != "")
                        {
                            bgw.ReportProgress(0, cmd.progressLabel);
                        }
                    }
                    catch
                    {

                    }

                    var results = scriptInvoker.Invoke(cmd.cmd, null, out PSOutput);
                    
                    foreach (var result in results)
                    {
                        // Each result is split on '\n' and every piece trimmed, so a string result
                        // "a\r\nb" adds "a" and "b" as separate entries, and blank lines add empty
                        // strings.
                        string s = result.ToString().Trim();
                        List<string> ss = s.Split('\n').ToList();

                        foreach (string str in ss)
                        {
                            s = str.Trim();
                            cmd.results.Add(s);
                        }
                    }

                    // check the other output streams (for example, the error stream)
                    if (PSOutput.Count > 0)
                    {
                        // error records were written to the error stream.
                        PSObject obj = PSOutput[0] as PSObject;
                        if (obj != null)
                        {
                            ErrorRecord record = obj.BaseObject as ErrorRecord;
                            throw new Exception(record.Exception.Message);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// One command in a RunCommands batch: its script text, the output lines it produced, and a
    /// label reported as progress before it runs. An empty label skips the report.
    /// </summary>
    public class PsCmd
    {
        public string cmd = "";
        public List<string> results = new List<string>();
        public string progressLabel = "";

        public PsCmd(string command)
        {
            cmd = command;
        }

        public PsCmd(string command, string progressLabelText)
        {
            cmd = command;
            progressLabel = progressLabelText;
        }
    }
}
