/*
 * Test fixture: starts the lab (stubs/lab) once for the tests, points the installer's settings and
 * environment at it, and stops it afterwards. Reset puts every stand-in back to its data files,
 * or to the files a test names.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Inspector2Installer.Tests
{
    /// <summary>
    /// Owns the lab process for the whole test run and the folder where it keeps its state.
    /// </summary>
    public class Lab : IDisposable
    {
        /// <summary>
        /// Found by walking up from the test binaries to the folder that holds the solution file.
        /// </summary>
        public static readonly string Root = FindRoot();
        /// <summary>
        /// A new folder under the temp path for each run, so a run never reads state left by an
        /// earlier one.
        /// </summary>
        public static readonly string StateDir = Path.Combine(Path.GetTempPath(), "i2-lab-" + Guid.NewGuid().ToString("N"));
        public const string PsUrl = "http://127.0.0.1:8444";
        public const string Site = "https://localhost:8443/";
        private readonly Process process;
        private readonly StringBuilder log = new StringBuilder();

        public Lab()
        {
            // Runs the lab's folder under node with its output redirected, so startup can be
            // watched and logged.
            ProcessStartInfo psi = new ProcessStartInfo("node", "\"" + Path.Combine(Root, "stubs", "lab") + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            // The lab keeps appliance files in this folder, which is where ApplianceFile and the
            // tests read them.
            psi.EnvironmentVariables["LAB_STATE"] = StateDir;
            psi.EnvironmentVariables["LAB_INSTALLER_VERSION"] = "9.0.0";
            psi.EnvironmentVariables["LAB_INSTALLER_FILE"] = Path.Combine(Root, "src", "bin", "Debug", "net48", "Inspector2Installer.exe");
            process = Process.Start(psi);
            ManualResetEvent ready = new ManualResetEvent(false);
            // Output handlers run on other threads, so the log is locked; the "lab ready" line
            // releases the wait below.
            process.OutputDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); if (e.Data == "lab ready") ready.Set(); };
            process.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // Gives the lab 60 seconds to start, then fails with everything it printed.
            if (!ready.WaitOne(60000))
            {
                throw new Exception("the lab did not start: " + log);
            }

            // Set in this process because the installer runs in-process and reads these variables
            // and PATH itself.
            Environment.SetEnvironmentVariable("LAB_PS_URL", PsUrl);
            Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL_S3", "http://127.0.0.1:4569");
            // Puts the lab's stub programs first on PATH, joined with ':'.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs", "bin") + ":" + Environment.GetEnvironmentVariable("PATH"));
            Type settings = typeof(MainForm).Assembly.GetType("Inspector2Installer.Properties.Settings");
            // Changes the Default settings object the installer reads, so its download site and
            // web service point at the lab.
            System.Configuration.ApplicationSettingsBase def = (System.Configuration.ApplicationSettingsBase)settings.GetProperty("Default").GetValue(null);
            def["DownloadSite"] = Site;
            def["Inspector2Installer_caltero_na_ws_caltero_na_ws"] = Site + "ws/caltero_na_ws.asmx";
        }

        public static string Data(string name)
        {
            return Path.Combine(Root, "tests", "Inspector2Installer.Tests", "data", name);
        }

        /// <summary>Puts every stand-in back; json may name other data files.</summary>
        public void Reset(string json = "{}")
        {
            using (WebClient client = new WebClient())
            {
                client.UploadString(PsUrl + "/reset", json);
            }
        }

        public static string ApplianceFile(string name, string path)
        {
            string f = Path.Combine(StateDir, "appliances", name, path);
            return File.Exists(f) ? File.ReadAllText(f) : null;
        }

        /// <summary>
        /// Errors are swallowed so a failed cleanup does not fail the test run.
        /// </summary>
        public void Dispose()
        {
            try
            {
                process.Kill();
                process.WaitForExit(5000);
                Directory.Delete(StateDir, true);
            }
            catch
            {
            }
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Inspector2Installer.sln")))
            {
                // Trimming the separator first matters, because the directory name of "/a/b/" is
                // "/a/b" itself and the walk would not move up.
                dir = Path.GetDirectoryName(dir.TrimEnd('/', '\\'));
            }
            return dir;
        }
    }

    /// <summary>
    /// Binds the "lab" collection to one Lab instance, created before the first test in it and
    /// disposed after the last.
    /// </summary>
    [CollectionDefinition("lab")]
    public class LabCollection : ICollectionFixture<Lab>
    {
    }
}
