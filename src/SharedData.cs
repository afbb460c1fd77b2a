/*
 * Process-wide static state shared by the form, the wizard screens and the helpers. It covers
 * command-line modes, sign-in and host credentials, requirement check results, Hyper-V and VMware
 * host inventory, and the user's network, proxy and install choices. MainForm fills the mode, site
 * and directory fields from the command line before any screen is built. All values last for the
 * whole process.
 */
using Inspector2Installer.Data;
using Inspector2Installer.GenericWizard;
using System.Collections.Generic;

namespace Inspector2Installer
{
    public static class SharedData
    {
        /// <summary>
        /// Assigned by the MainForm constructor before the wizard screens are created.
        /// </summary>
        public static GenericWizardControl wc = null;
        public static MainForm mainForm = null;
        /// <summary>
        /// Set by -devmode. It also skips the exit confirmation and points installDir and
        /// downloadDir at fixed development paths.
        /// </summary>
        public static bool debugMode = false;
        public static bool internalMode = false;
        public static bool showUpdateSites = false;
        /// <summary>
        /// One of "alpha", "beta" or "production", chosen by MainForm from -alpha and -beta.
        /// </summary>
        public static string updateSite = "";
        /// <summary>
        /// Set to true by MainForm's closing handler just before the wizard is told to close.
        /// </summary>
        public static bool cancelDownload = false;
        public static double diskAvailGb = 0;
        public static int minDisk = 10;         // only for hyper-v
        public static int reqDiskLinux = 10;
        public static int minMem = 2;           // only for hyper-v;
        public static string memLinux = "4GB";
        public static string memLinuxMin = "2GB";   // This is to enforce minimum :-/
        public static bool autoUpdate = false;      // Future option for doing full silent install. user enters all required params on the CLI. Auto update enables auto-downloading of updates after install
        public static NetworkSettings networkSettings = new NetworkSettings();
        public static ProxySettings proxySettings = new ProxySettings();
        public static string installLanguage = "english";
        /// <summary>
        /// Always overwritten by MainForm to match updateSite, so this value only applies before
        /// argument parsing.
        /// </summary>
        public static string downloadBaseUrl = "https://downloads.example/download/";
        public static bool manualHypervInstall = false;
        public static Nic vsNewExternalSwitchNic = null;
        public static string installPackage = "";
        public static List<caltero_na_ws.Appliance> applianceList = new List<caltero_na_ws.Appliance>();
        public static string ndUser = "";
        public static string ndPwd = "";
        public static bool vmwareUsingModules = false;
        public static string vmwareUser = "";
        public static string vmwarePwd = "";
        public static string vmwareServer = "";
        public static bool hypervEnabled = false;
        public static bool hypervPsTools = false;
        public static bool psExecutionPolicyPassed = false;
        public static bool passedConfig = false;
        public static bool onAzure = false;

        public static caltero_na_ws.Appliance appliance = null;
        public static List<string> externalVirtualSwitches = new List<string>();
        public static List<string> internalVirtualSwitches = new List<string>();

        public static List<string> vms = new List<string>();

        public static List<string> vmClusters = new List<string>();

        public static List<Nic> physicalNicAvailable = new List<Nic>();
        
        /// <summary>
        /// Default install folder, replaced by a valid -installdir argument or by -devmode.
        /// </summary>
        public static string installDir = @"C:\ProgramData\Microsoft\Windows\Hyper-V";
        /// <summary>
        /// Set to the application base directory by the MainForm constructor.
        /// </summary>
        public static string downloadDir = "";
        public static string bundleChksum = "";
        public static string bundleChksumHyperV = "";
        public static string bundleChksumVmware = "";
        /// <summary>
        /// PowerShellUtil compares this exactly with "hyperv" to decide whether to import the
        /// hyper-v module; any other value, "vmware" included, skips the import.
        /// </summary>
        public static string virtualizationTarget = "hyperv";  // vmware, hyperv

        // VMware datastores, resouce tree and VMHost name/IP mapping cache
        public static bool vmwareRc = false;                    // VmWare RC path found
        public static bool vmwarePowerCli = false;              // VmWare PowerCli path found
        public static bool vmwareVmHostFound = false;
        public static bool vmwareRebuildResourceTree = true;    // vmware_get_datastores function will read cached results unless this is true
        public static Dictionary<string, Data.ResourceNode> vmwareResourceMapping = new Dictionary<string,ResourceNode>();
        public static List<ResourceNode> vmwareDatacenterResources = new List<ResourceNode>();
        public static List<VmwareDatastore> vmwareDatastores = new List<VmwareDatastore>();
        public static VmwareDatastore vmwareSelectedDatastore = null;
        public static List<string> vmwareResourcePools = new List<string>();
        public static ResourceNode vmwareSelectedResourceNode = null;
        public static List<string> vmwarePhysicalNics = new List<string>();
        public static List<string> vmwarePortGroups = new List<string>();
        public static List<string> vmwarePortGroupsWithNics = new List<string>();
        public static List<string> vmwareVirtualSwitches = new List<string>();
        public static string vmwareSelectedPortGroupExternal = "";
        public static string vmwareCpuLogicalProcessors = "";
        public static string vmwareCpuCoresPerSocket = "";
        public static string vmwareCpuProcessorSockets = "";
        public static string vmwareVersion = "";
        public static bool copyVmFilePassed = false;

        public static bool cpuPassed = false;
        public static bool memPassed = false;
        public static bool diskPassed = false;
        public static bool vmPassed = false;
        public static bool vsPassed = false;
        public static bool installedPassed = false;
        public static bool internetPassed = false;

        public static string biosSerialNumber = "";
        public static int totalLogicalProcessors = 0;
        public static int cpuLimit = 4;         // number of CPUs allowed to use (to limit extreme use)
        public static int cpusToUse = 1;       // CPUs to assign to the appliance

        // HYPER-V settings
        public static string externalVirtualSwitch = "";
        public static string vmIp = "";

        // This is the primary object we use for interacting with the web services
        public static caltero_na_ws.caltero_na_ws ws = new caltero_na_ws.caltero_na_ws();

        public static bool forceClose = false;  // Used to force close without prompting when there is a fatal error
    }
}
