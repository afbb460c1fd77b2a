/*
 * Runs installer steps for a Hyper-V appliance. It extracts the package into a VM disk, creates an
 * external switch, waits for integration services and an IPv4 address, and then configures the
 * Linux guest over SSH. Step methods pre-increment currentTaskIndex, report "next" through the
 * BackgroundWorker, and skip their work when that task's success is already "yes", so a rerun
 * resumes at the first unfinished step. Because each call moves to the next task, calls must
 * follow the order of the task list. Progress is written to the task's notes and success fields
 * and to a timestamped log file. Several steps poll the guest in loops with no time limit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;
using System.ComponentModel;
using System.Security.Principal;
using System.Management;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading;
using System.Globalization;
using Renci.SshNet;

namespace Inspector2Installer
{
    public class InstallHelper
    {
        BackgroundWorker bgw;
        List<Task> tasks;
        string vmname = "";

        /// <summary>
        /// Last message written by LogTask; repeats of the same task message are not logged twice
        /// in a row.
        /// </summary>
        string prevLogMsg = "";
        object logLock = new Object();
        /// <summary>
        /// Each step method increments this before use, so a call works on tasks[currentTaskIndex +
        /// 1] as it stood on entry.
        /// </summary>
        public int currentTaskIndex = 0;
        public string logName = "installlog.txt";
        
        /// <summary>
        /// Display name of the Key-Value Pair Exchange integration service per Windows language.
        /// The key of the first name that answers is stored, lowercased, in
        /// SharedData.installLanguage.
        /// </summary>
        Dictionary<string, string> hypervKvpNameMap = new Dictionary<string, string>()
        {
            { "English", "Key-Value Pair Exchange"},
            { "German", "Austausch von Schlüsselwertepaaren"},
            { "Swedish", "Utbyte av nyckelvärdepar"},
        };

        public InstallHelper(string virtualMachineName, List<Task> tasksList, 
            BackgroundWorker backgroundWorker, string logname)
        {
            vmname = virtualMachineName;
            tasks = tasksList;
            bgw = backgroundWorker;
            logName = logname;
        }

        /// <summary>
        /// Escapes a value for a single-quoted PowerShell string by doubling each quote; null
        /// becomes empty. Example: O'Brien becomes O''Brien. The caller adds the surrounding
        /// quotes.
        /// </summary>
        internal static string PsQuote(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Quotes a value for a POSIX shell: it wraps the value in single quotes and turns each
        /// embedded quote into close, escaped quote, reopen. Example: it's becomes 'it'\''s'.
        /// </summary>
        private static string ShQuote(string value)
        {
            return "'" + (value ?? "").Replace("'", "'\\''") + "'";
        }

        public void WriteToLog(string msg)
        {
            WriteToLog(msg, true);
        }

        /// <summary>
        /// The lock serialises writers sharing this instance. File errors are swallowed, so a
        /// failed write never reaches the caller. append false replaces the log with this one line.
        /// </summary>
        public void WriteToLog(string msg, bool append)
        {
            lock (logLock)
            {
                try
                {
                    if (append)
                    {
                        System.IO.File.AppendAllText(logName, DateTime.Now.ToString() + ": " + msg + Environment.NewLine);
                    }
                    else
                    {
                        System.IO.File.WriteAllText(logName, DateTime.Now.ToString() + ": " + msg + Environment.NewLine);
                    }
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Logs the current task as "name: notes" only when notes are non-empty and differ from the
        /// last logged message. It then always reports progress 0 with no state object.
        /// </summary>
        public void LogTask()
        {
            if (tasks[currentTaskIndex].notes != "")
            {
                string msg = tasks[currentTaskIndex].name + ": " + tasks[currentTaskIndex].notes;

                if (msg != prevLogMsg)
                {
                    prevLogMsg = msg;
                    WriteToLog(msg, true);
                }
            }

            bgw.ReportProgress(0);
        }

        /// <summary>
        /// Tries each language's service name until the status output contains
        /// "PrimaryStatusDescription=", and stops at the first hit. Returns false only when no
        /// language matches. Otherwise it polls once a second, with no limit, until the service
        /// reports OK, and then returns true. The parameter shadows the vmname field.
        /// </summary>
        public bool GetHyperVIntegrationService(string vmname)
        {
            bool logError = true;
            List<string> output;
            string error = "";

            string hypervKvpName = "";

            WriteToLog("Determining Key-Value Pair Exchange name for different languages:");

            //Test for different language key/value pair exchange name
            foreach (var item in hypervKvpNameMap)
            {
                try
                {
                    WriteToLog("  Trying: " + item.Key);
                    output = GetHyperVIntegrationService(vmname, item.Value, ref error, logError);

                    if (output.Count > 0 && output[0].Contains("PrimaryStatusDescription="))
                    {
                        hypervKvpName = item.Value;
                        SharedData.installLanguage = item.Key.ToLower();
                        WriteToLog("  Success.");
                        break;
                    }
                    else
                    {
                        // An error containing "No integration component" means this language's
                        // name is not present on the VM, so the loop moves on to the next
                        // language.
                        if (error.Contains("No integration component"))
                        {
                            WriteToLog("  Failed. Wrong language.");
                        }
                        else
                        {
                            WriteToLog("  Failed. " + error);
                        }
                    }
                }
                catch(Exception e)
                {
                    WriteToLog(e.Message);
                }
            }

            if (hypervKvpName == "")
            {
                WriteToLog("Could not determine Key-Value Pair Exchange language name.");
                return false;
            }
            else
            {
                WriteToLog("Waiting for VM to become operational...");
                while (true)
                {
                    try
                    {
                        output = GetHyperVIntegrationService(vmname, hypervKvpName, ref error, logError);

                        // Accepts a line containing "=OK", or a line that trims to "ok" in any
                        // case.
                        if (output.Count > 0 && (output[0].Contains("=OK") || output[0].Trim().ToLower() == "ok"))
                        {
                            return true;
                        }
                    }
                    catch
                    {

                    }

                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Runs Get-VM | Get-VMIntegrationService with both names escaped by PsQuote. On an
        /// exception it returns an empty list and passes the message back through error instead of
        /// throwing.
        /// </summary>
        private List<string> GetHyperVIntegrationService(string vmname, string integrationServiceName, ref string error, bool logError)
        {
            List<string> output = new List<string>();

            try
            {
                output = PowerShellUtil.RunScript("Get-VM -Name '" + PsQuote(vmname) + "' | Get-VMIntegrationService -Name '" + PsQuote(integrationServiceName) + "' | Select PrimaryStatusDescription");
            }
            catch (Exception e)
            {
                error = e.Message;
                if(logError)
                    WriteToLog("Could not find intergration service: " + integrationServiceName + ". Reason: " + error);
            }

            return output;
        }

        /// <summary>
        /// Writes each non-null WMI property as "name: value". Exceptions from a single property or
        /// from the enumeration are ignored.
        /// </summary>
        private void LogProps(ManagementObject mo)
        {
            try
            {
                foreach (PropertyData pd in mo.Properties)
                {
                    try
                    {
                        if (pd.Value != null)
                        {
                            WriteToLog("  " + pd.Name + ": " + pd.Value.ToString());
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// Logs every property of each Win32_OperatingSystem instance; if the query fails, the full
        /// exception text is logged instead.
        /// </summary>
        public void LogSystemInfo()
        {
            try
            {

                WriteToLog("Operating System Information:");
                ManagementClass mc = new ManagementClass("Win32_OperatingSystem");

                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    LogProps(mo);
                }
            }
            catch(Exception e)
            {
                WriteToLog(e.ToString());
            }
        }

        /// <summary>
        /// Advances to the IP task and returns the guest's IPv4 address, or "" after an exception.
        /// If the task is already "yes", SharedData.vmIp is returned without querying. With static
        /// settings it writes a key=value file (dhcp, ip, netmask, gw, dns1 and an optional dns2)
        /// and copies it into /opt/nda/tmp on the guest with Copy-VMFile. It then waits until
        /// Hyper-V lists the configured address. With DHCP it takes the first IPv4 address that is
        /// not link-local.
        /// </summary>
        public string GetHyperVGuestIP()
        {
            string ip = "";

            bgw.ReportProgress(++currentTaskIndex, "next");

            if (tasks[currentTaskIndex].success != "yes")
            {
                try
                {
                    tasks[currentTaskIndex].success = "";
                    if(!SharedData.networkSettings.useDHCP)
                        tasks[currentTaskIndex].notes = "Applying static network settings...";
                    else
                        tasks[currentTaskIndex].notes = "Waiting on DHCP IP Address...";
                    LogTask();
                    bgw.ReportProgress(0, tasks[currentTaskIndex]);

                    Thread.Sleep(500);

                    List<string> output = new List<string>();
                    if (!SharedData.networkSettings.useDHCP)
                    {
                        string cidr = Util.GetStringBefore(SharedData.networkSettings.netmask, "-").Trim();

                        string fileToCopy = MainForm.cwd + "changeNetworkSettings.txt";

                        string fileContent = "dhcp=false" + Environment.NewLine;
                        fileContent += "ip=" + SharedData.networkSettings.ip + Environment.NewLine;
                        fileContent += "netmask=" + cidr + Environment.NewLine;
                        fileContent += "gw=" + SharedData.networkSettings.gateway + Environment.NewLine;
                        fileContent += "dns1=" + SharedData.networkSettings.dns1 + Environment.NewLine;

                        if (SharedData.networkSettings.dns2 != "")
                        {
                            fileContent += "dns2=" + SharedData.networkSettings.dns2 + Environment.NewLine;
                        }

                        // The file lives under MainForm.cwd and is overwritten on each run.
                        File.WriteAllText(fileToCopy, fileContent);

                        string powerShellCmd = String.Format(@"Copy-VMFile -Name '{0}' -SourcePath '{1}' -DestinationPath '/opt/nda/tmp' -FileSource Host",
                           PsQuote(SharedData.appliance.Id), PsQuote(fileToCopy));

                        string error = "";
                        // Retries the copy every 2 seconds, with no limit, until powershell
                        // returns neither output nor error text.
                        while (true)
                        {
                            string msg = Util.RunCommand("powershell.exe", powerShellCmd, ref error);
                            if(msg == "" && error == "")
                                break;

                            Thread.Sleep(2000);
                        }

                        while (true)
                        {
                            output = PowerShellUtil.RunScript("Get-VM -Name '" + PsQuote(vmname) + "' | Select -ExpandProperty NetworkAdapters | Select -ExpandProperty IPAddresses ");
                            foreach (string op in output)
                            {
                                // Skips IPv6 entries (those containing ':') and 169.254.x.x
                                // link-local addresses. It keeps polling until the configured
                                // static address itself appears, because other IPv4 addresses may
                                // be listed too.
                                if (!op.Contains(":") && !op.StartsWith("169.254."))
                                {
                                    ip = op;
                                    if (ip == SharedData.networkSettings.ip)
                                        break;
                                }
                            }

                            if (ip == SharedData.networkSettings.ip)
                                break;

                            Thread.Sleep(2000);
                        }
                    }
                    else
                    {
                        while (true)
                        {
                            output = PowerShellUtil.RunScript("Get-VM -Name '" + PsQuote(vmname) + "' | Select -ExpandProperty NetworkAdapters | Select -ExpandProperty IPAddresses ");
                            foreach (string op in output)
                            {
                                // The first usable IPv4 address wins. When none is listed yet, ip
                                // stays "" and the loop sleeps and asks again.
                                if (!op.Contains(":") && !op.StartsWith("169.254."))
                                {
                                    ip = op;
                                    break;
                                }
                            }

                            if (ip != "")
                                break;

                            Thread.Sleep(2000);
                        }
                    }
                    
                }
                catch (Exception e)
                {
                    tasks[currentTaskIndex].notes = e.Message;
                    tasks[currentTaskIndex].success = "no";
                    LogTask();
                    return "";
                }
            }
            else
            {
                ip = SharedData.vmIp;
            }

            tasks[currentTaskIndex].notes = ip;
            tasks[currentTaskIndex].success = "yes";
            LogTask();
            return ip;
        }

        /// <summary>
        /// Checks over SSH whether /opt/nda/main.cfg exists, using ls | wc -l. Output "0" means not
        /// yet configured and the step succeeds; "1" means already configured and the step fails.
        /// Any other output or exception is retried every second with no limit; other output is
        /// logged first.
        /// </summary>
        public bool CheckVmConfigStatusForLinux(SshConnection ssh)
        {
            bgw.ReportProgress(++currentTaskIndex, "next");

            if (tasks[currentTaskIndex].success != "yes")
            {
                try
                {
                    tasks[currentTaskIndex].success = "";
                    tasks[currentTaskIndex].notes = "Checking VM configuration status...";
                    LogTask();
                    bgw.ReportProgress(0, tasks[currentTaskIndex]);

                    string output = "";
                    while (true)
                    {
                        try
                        {
                            string error = "";
                            ssh.RunCmd("ls /opt/nda/main.cfg | wc -l", ref output, ref error);
                            if (output.ToLower() == "0")
                            {
                                tasks[currentTaskIndex].notes = "Ready to be configured.";
                                tasks[currentTaskIndex].success = "yes";
                                LogTask();
                                return true;
                            }
                            
                            if (output.ToLower() == "1")
                            {
                                tasks[currentTaskIndex].notes = "VM was previously configured. Cannot configure again.";
                                tasks[currentTaskIndex].success = "no";
                                LogTask();
                                return false;
                            }

                            WriteToLog("Output: " + output);
                            WriteToLog("Error: " + error);
                        }
                        catch (Exception e)
                        {
                            output = e.Message;
                        }

                        Thread.Sleep(1000);
                    }
                    
                }
                catch (Exception e)
                {
                    tasks[currentTaskIndex].notes = e.Message;
                    tasks[currentTaskIndex].success = "no";
                    LogTask();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Marks the task "yes" once ExtractVms returns, or "no" with the exception message if it
        /// throws. A task already "yes" is skipped.
        /// </summary>
        public bool ExtractBundleForHyperV()
        {
            bgw.ReportProgress(++currentTaskIndex, "next");

            if (tasks[currentTaskIndex].success != "yes")
            {
                try
                {
                    tasks[currentTaskIndex].success = "";
                    tasks[currentTaskIndex].notes = "Extracting...";
                    LogTask();
                    bgw.ReportProgress(0, tasks[currentTaskIndex]);

                    ExtractVms();

                    tasks[currentTaskIndex].notes = "Completed";
                    tasks[currentTaskIndex].success = "yes";
                    LogTask();
                    return true;
                }
                catch (Exception e)
                {
                    tasks[currentTaskIndex].notes = e.Message;
                    tasks[currentTaskIndex].success = "no";
                    LogTask();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Shared between ExtractVms and the ExtractProgress handler: package total, bytes of fully
        /// extracted entries, and a callback counter used for throttling.
        /// </summary>
        long zipTotalBytes = 0;
        long zipExtractedBytes = 0;
        int extractCounter = 0;
        /// <summary>
        /// Sums all uncompressed sizes first, so progress can be a share of the whole package. It
        /// then extracts each entry into installDir, overwriting existing files, and adds each
        /// entry's size to zipExtractedBytes after that entry finishes. Finally the disk named
        /// after the package is renamed to the appliance Id.
        /// </summary>
        private void ExtractVms()
        {
            zipTotalBytes = 0;
            zipExtractedBytes = 0;
            extractCounter = 0;

            string path = System.IO.Path.Combine(SharedData.downloadDir, SharedData.installPackage);

            using (ZipFile zip = ZipFile.Read(path))
            {
                foreach (ZipEntry e in zip)
                {
                    zipTotalBytes += e.UncompressedSize;
                }

                zip.ExtractProgress += new EventHandler<ExtractProgressEventArgs>(ExtractProgress);

                foreach (ZipEntry e in zip)
                {
                    e.Extract(SharedData.installDir, ExtractExistingFileAction.OverwriteSilently);
                    zipExtractedBytes += e.UncompressedSize;
                }
            }
            
            //change name to virtual machine name, so we can find it in vmconnect
            string virtualDisk = System.IO.Path.Combine(SharedData.installDir, SharedData.installPackage.Replace(".zip", ".vhdx"));

            // The package name minus its last four characters (".zip") is replaced by the
            // appliance Id. Example: package "appliance.zip", installDir C:\VMs and Id NDA01 turn
            // C:\VMs\appliance.vhdx into C:\VMs\NDA01.vhdx. An existing target is deleted first
            // because File.Move throws when the destination exists.
            string targetVhdxPath = virtualDisk.Replace(SharedData.installPackage.Substring(0, SharedData.installPackage.Length - 4), SharedData.appliance.Id);

            if(File.Exists(targetVhdxPath))
                File.Delete(targetVhdxPath);

            File.Move(virtualDisk, targetVhdxPath);
        }

        /// <summary>
        /// Acts on the first callback and then on every 1500th, since the counter is reset to 1
        /// after each handled call. Finished entries plus the current entry's transferred bytes
        /// give the overall percentage. Example: 300 MB finished plus 60 MB of the current entry,
        /// out of 1,200 MB, gives "30.00".
        /// </summary>
        private void ExtractProgress(object sender, ExtractProgressEventArgs e)
        {
            if(extractCounter++ % 1500 == 0)
            {
                extractCounter = 1;
                if (e.TotalBytesToTransfer > 0)
                {
                    try
                    {
                        long totalExtractedBytes = zipExtractedBytes + e.BytesTransferred;
                        double pct = (double)totalExtractedBytes / zipTotalBytes;
                        pct = pct * 100.0d;
                        pct = Math.Round(pct, 2);
                        string friendlyStr = pct.ToString("#.00", CultureInfo.InvariantCulture);
                        // The "#.00" format drops the leading zero for values under 1, so 0.45
                        // would print as ".45"; this restores "0.45".
                        if (friendlyStr.StartsWith("."))
                            friendlyStr = "0" + friendlyStr;

                        tasks[currentTaskIndex].notes = friendlyStr + "% extracted...";
                        bgw.ReportProgress(0, tasks[currentTaskIndex]);
                    }
                    catch { }
                }
            }
        }

        private string CreateExternalVirtualSwitch(string vs)
        {
            if (SharedData.vsNewExternalSwitchNic == null)
                return "Completed";

            List<string> output = PowerShellUtil.RunScript("New-VMSwitch -Name '" + PsQuote(vs) + "' -NetAdapterName '" + PsQuote(SharedData.vsNewExternalSwitchNic.id) + "'");

            List<string> results = PowerShellUtil.RunScript("Get-VMSwitch –SwitchType External | % {$_.Name.ToString(), $_.NetAdapterInterfaceDescription.ToString()}");
            SharedData.externalVirtualSwitches.Clear();

            for (int i = 0; i < results.Count - 1; i += 2)
            {
                string vSwitch = results[i] + " [" + results[i + 1] + "]";
                SharedData.externalVirtualSwitches.Add(vSwitch);
            }

            return "Completed";
        }

        /// <summary>
        /// Returns false only when creating the switch throws; otherwise the task gets the helper's
        /// message and "yes".
        /// </summary>
        public bool CreateHyperVExternalSwitch(string vs)
        {
            bgw.ReportProgress(++currentTaskIndex, "next");

            if (tasks[currentTaskIndex].success != "yes")
            {
                try
                {
                    tasks[currentTaskIndex].success = "";
                    tasks[currentTaskIndex].notes = "Creating external virtual switch...";
                    LogTask();
                    bgw.ReportProgress(0, tasks[currentTaskIndex]);

                    string msg = CreateExternalVirtualSwitch(vs);

                    tasks[currentTaskIndex].notes = msg;
                    tasks[currentTaskIndex].success = "yes";
                    LogTask();
                }
                catch (Exception e)
                {
                    tasks[currentTaskIndex].notes = e.Message;
                    tasks[currentTaskIndex].success = "no";
                    LogTask();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Configures the guest over SSH. It writes a marker file for the alpha or beta update
        /// site, applies proxy settings when enabled, writes the auto-update flag, sets the
        /// hostname from the upper-cased appliance Id, and finally writes main.cfg. Success depends
        /// only on main.cfg existing afterwards: "1" means yes and "0" means no. On any other
        /// output the whole sequence is logged and rerun every second with no limit.
        /// </summary>
        public bool RunConfigSetupOnLinux(SshConnection ssh)
        {
            bgw.ReportProgress(++currentTaskIndex, "next");

            if (tasks[currentTaskIndex].success != "yes")
            {
                try
                {
                    tasks[currentTaskIndex].success = "";
                    tasks[currentTaskIndex].notes = "Running config setup on VM...";
                    LogTask();
                    bgw.ReportProgress(0, tasks[currentTaskIndex]);

                    string output = "";

                    bool fileExists = false;
                    while (true)
                    {
                        try
                        {
                            string error = "";

                            if (SharedData.updateSite == "alpha")
                            {
                                ssh.RunCmd("echo > /opt/nda/usealpha", ref output, ref error);
                            }
                            else if (SharedData.updateSite == "beta")
                            {
                                ssh.RunCmd("echo > /opt/nda/usebeta", ref output, ref error);
                            }
                            
                            if (SharedData.proxySettings.useProxy)
                            {
                                // Each proxy value is shell-quoted; the --user and --pwd flags are
                                // added only when those settings are non-empty.
                                string cmd = String.Format("/opt/nda/scripts/change-proxy-settings --use-proxy on --host {0} --port {1}", ShQuote(SharedData.proxySettings.server), ShQuote(SharedData.proxySettings.port));
                                
                                if (SharedData.proxySettings.user != "")
                                    cmd += " --user " + ShQuote(SharedData.proxySettings.user);
                                if (SharedData.proxySettings.pwd != "")
                                    cmd += " --pwd " + ShQuote(SharedData.proxySettings.pwd);

                                ssh.RunCmd(cmd, ref output, ref error);
                            }
                            
                            ssh.RunCmd("echo " + SharedData.autoUpdate.ToString().ToLower() + " > /opt/nda/auto-update.txt", ref output, ref error);
                            ssh.RunCmd("echo " + ShQuote(SharedData.appliance.Id.ToUpper()) + " > /etc/hostname", ref output, ref error);
                            ssh.RunCmd("hostname " + ShQuote(SharedData.appliance.Id.ToUpper()), ref output, ref error);

                            string configFileContent = "deviceid=" + SharedData.appliance.Id + Environment.NewLine;
                            configFileContent += "type=Inspector2" + Environment.NewLine;
                            // Carriage returns are removed so the guest file has Unix line
                            // endings. The quoted multi-line text keeps its newlines through echo,
                            // and the trailing ls | wc -l in the same command reports whether the
                            // file now exists.
                            configFileContent = configFileContent.Replace("\r", "");

                            ssh.RunCmd("echo " + ShQuote(configFileContent) + " > /opt/nda/main.cfg;ls /opt/nda/main.cfg | wc -l", ref output, ref error);
                            if (output.ToLower() == "1")
                            {
                                fileExists = true;
                                tasks[currentTaskIndex].notes = "Completed";
                                tasks[currentTaskIndex].success = "yes";
                                LogTask();
                                break;
                            }
                            else if(output.ToLower() == "0")
                            {
                                tasks[currentTaskIndex].notes = "Failed to create cfg file.";
                                tasks[currentTaskIndex].success = "no";
                                LogTask();
                                return false;
                            }
                            
                            WriteToLog("Output: " + output);
                            WriteToLog("Error: " + error);
                        }
                        catch (Exception e)
                        {
                            output = e.Message;
                        }

                        Thread.Sleep(1000);
                    }

                    if (!fileExists)
                    {
                        tasks[currentTaskIndex].notes = output;
                        tasks[currentTaskIndex].success = "no";
                        LogTask();
                        return false;
                    }
                    
                }
                catch (Exception e)
                {
                    tasks[currentTaskIndex].notes = e.Message;
                    tasks[currentTaskIndex].success = "no";
                    LogTask();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Polls once a second, with no limit, until exactly one ndasd line remains after filtering
        /// out the grep process itself. Exceptions are swallowed and retried.
        /// </summary>
        public bool WaitForNdaToStartOnLinux(SshConnection ssh)
        {
            bgw.ReportProgress(++currentTaskIndex, "next");

            if (tasks[currentTaskIndex].success != "yes")
            {
                try
                {
                    tasks[currentTaskIndex].success = "";
                    tasks[currentTaskIndex].notes = "Waiting for Appliance Service to start...";
                    LogTask();
                    bgw.ReportProgress(0, tasks[currentTaskIndex]);

                    while (true)
                    {
                        try
                        {
                            string output = "";
                            string error = "";
                            ssh.RunCmd("ps -ef | grep ndasd | grep -v grep | wc -l", ref output, ref error);
                            if (output == "1")
                            {
                                tasks[currentTaskIndex].notes = "Running";
                                tasks[currentTaskIndex].success = "yes";
                                LogTask();
                                break;
                            }

                            WriteToLog("Output: " + output);
                            WriteToLog("Error: " + error);
                        }
                        catch
                        {
                        }

                        Thread.Sleep(1000);
                    }

                }
                catch (Exception e)
                {
                    tasks[currentTaskIndex].notes = e.Message;
                    tasks[currentTaskIndex].success = "no";
                    LogTask();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Creates /opt/nda/updatenow in the guest and treats its removal as the update finishing.
        /// It polls for that at most 120 times, a second apart. If the file is still there after
        /// the last poll, notes stay "Update in progress...", success stays empty, and the method
        /// still returns true.
        /// </summary>
        public bool UpdateNdaOnLinux(SshConnection ssh)
        {
            bgw.ReportProgress(++currentTaskIndex, "next");

            if (tasks[currentTaskIndex].success != "yes")
            {
                try
                {
                    tasks[currentTaskIndex].success = "";
                    tasks[currentTaskIndex].notes = "Sending web update request to Appliance...";
                    LogTask();
                    bgw.ReportProgress(0, tasks[currentTaskIndex]);
                    bgw.ReportProgress(1);

                    string output = "";
                    string error = "";
                    ssh.RunCmd("echo > /opt/nda/updatenow", ref output, ref error);

                    tasks[currentTaskIndex].notes = "Update in progress...";
                    bgw.ReportProgress(0, tasks[currentTaskIndex]);

                    int maxSeconds = 120; // 2 min
                    for (int i = 0; i < maxSeconds; i++)
                    {
                        try
                        {
                            ssh.RunCmd("ls /opt/nda/updatenow | wc -l", ref output, ref error);
                            if (output.ToLower() == "0")
                            {
                                tasks[currentTaskIndex].notes = "Completed";
                                tasks[currentTaskIndex].success = "yes";
                                LogTask();
                                break;
                            }
                        }
                        catch { }

                        Thread.Sleep(1000);
                    }

                }
                catch (Exception e)
                {
                    tasks[currentTaskIndex].notes = e.Message;
                    tasks[currentTaskIndex].success = "no";
                    LogTask();
                    return false;
                }
            }

            return true;
        }


    }
}
