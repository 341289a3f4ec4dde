/*
 * Finds the product's folders from where WelviVio.dll was loaded, reads what the product is from
 * Data\Default.ini beside it, and keeps per-user choices in Config.ini under the roaming
 * application-data folder. Every getter goes through IniHelper, which reads the file again on each
 * call, so nothing is cached. Config.ini getters fall back to fixed defaults when the file or key
 * is missing, and each Save writes one key. CopySpecAddInFile combines the add-in methods: it
 * lists the solution's add-ins and the Spec one, then, in each platform folder named in
 * Default.ini, deletes every solution add-in and copies the Spec one back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelviVio.LIB
{
    /// <summary>
    /// The installed product: its folders, the shipped Data\Default.ini that describes it, and the
    /// user's Config.ini that keeps its edition, trial state and loading choices.
    /// </summary>
    public static class Product
    {
        /// <summary>
        /// Every per-user key lives under [Config] in Config.ini, while Default.ini uses the
        /// [Product] and [AddIn] sections.
        /// </summary>
        private const string UserSection = "Config";

        /// <summary>
        /// The folder that holds WelviVio.dll, where it was loaded from even when the host runs a
        /// shadow copy.
        /// </summary>
        public static string BinLocation
        {
            get
            {
                // CodeBase is a file URI, so Uri.LocalPath turns it into a local path with escapes
                // decoded before GetDirectoryName drops the file name.
                return Path.GetDirectoryName(new Uri(typeof(Product).Assembly.CodeBase).LocalPath);
            }
        }

        public static string InstallLocation
        {
            get
            {
                // Install and bin folders are the same, so the Data and AddIn folders must sit
                // beside the DLL.
                return BinLocation;
            }
        }

        public static string DataLocation
        {
            get
            {
                return Path.Combine(InstallLocation, "Data");
            }
        }

        public static string DefaultConfigFile
        {
            get
            {
                return Path.Combine(DataLocation, "Default.ini");
            }
        }

        /// <summary>
        /// The user's settings. IniHelper makes its folder when it is first written.
        /// </summary>
        public static string ConfigFile
        {
            get
            {
                // This path does not depend on the install folder, so each user account keeps its
                // own edition, trial values and choices.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WelviVio", "Config.ini");
            }
        }

        public static string GetSoftWareName()
        {
            return GetProductSetting("Name");
        }

        public static string GetSoftWareVer()
        {
            return GetProductSetting("Version");
        }

        public static string GetSoftWareBuildVer()
        {
            return GetProductSetting("BuildVersion");
        }

        public static string GetHomePageURL()
        {
            return GetProductSetting("HomePage");
        }

        public static bool IsArchitecture()
        {
            return IsType("Architecture");
        }

        public static bool IsTunnel()
        {
            return IsType("Tunnel");
        }

        public static bool IsPC()
        {
            return IsType("PC");
        }

        public static bool IsDec()
        {
            return IsType("Dec");
        }

        public static bool IsEDD()
        {
            return IsType("EDD");
        }

        public static bool IsMEI()
        {
            return IsType("MEI");
        }

        public static bool IsMEIPRO()
        {
            return IsType("MEIPRO");
        }

        public static bool IsFamliyLeader()
        {
            return IsType("FamliyLeader");
        }

        public static bool IsRME()
        {
            return IsType("RME");
        }

        public static int GetSoftWareType()
        {
            // Gives 1 when Config.ini or the key is missing or not a whole number.
            // Program.CheckLicenseNow treats 1 as the trial checker and any other value as the
            // licence-server checker.
            return IniHelper.GetIntSetting(UserSection, "SoftWareType", ConfigFile, 1);
        }

        public static void SaveSoftWareType(int type)
        {
            IniHelper.WriteSetting(UserSection, "SoftWareType", type, ConfigFile);
        }

        public static int GetTrialExpirationType()
        {
            return IniHelper.GetIntSetting(UserSection, "TrialExpirationType", ConfigFile, 1);
        }

        public static void SaveTrialExpirationType(int type)
        {
            IniHelper.WriteSetting(UserSection, "TrialExpirationType", type, ConfigFile);
        }

        public static int GetTrialExecutionDays()
        {
            // Gives 0 days until a value has been saved.
            return IniHelper.GetIntSetting(UserSection, "TrialExecutionDays", ConfigFile, 0);
        }

        public static void SaveTrialExecutionDays(int days)
        {
            IniHelper.WriteSetting(UserSection, "TrialExecutionDays", days, ConfigFile);
        }

        public static int GetTrialExecutionCounter()
        {
            return IniHelper.GetIntSetting(UserSection, "TrialExecutionCounter", ConfigFile, 0);
        }

        public static void SaveTrialExecutionCounter(int counter)
        {
            IniHelper.WriteSetting(UserSection, "TrialExecutionCounter", counter, ConfigFile);
        }

        public static bool BeStartingAtTheSameTime()
        {
            // Any non-zero number reads as true. A missing key also reads as true because the
            // default is 1, unlike JustStarting, which defaults to false.
            return IniHelper.GetIntSetting(UserSection, "StartingAtTheSameTime", ConfigFile, 1) != 0;
        }

        public static void SaveStartingAtTheSameTime(bool start)
        {
            IniHelper.WriteSetting(UserSection, "StartingAtTheSameTime", start ? 1 : 0, ConfigFile);
        }

        public static bool BeJustStarting()
        {
            return IniHelper.GetIntSetting(UserSection, "JustStarting", ConfigFile, 0) != 0;
        }

        public static void SaveJustStarting(bool just)
        {
            IniHelper.WriteSetting(UserSection, "JustStarting", just ? 1 : 0, ConfigFile);
        }

        /// <summary>
        /// The solution's add-in files in InstallLocation\AddIn: all of them, or only the Spec one
        /// that loads the rest at once.
        /// </summary>
        public static List<string> GetSourceAddInFile(bool all)
        {
            string folder = Path.Combine(InstallLocation, "AddIn");
            // With no AddIn folder, both lists CopySpecAddInFile asks for are empty, so it changes
            // nothing in the platform folders.
            if (!Directory.Exists(folder))
            {
                return new List<string>();
            }
            // Spec is a bare file name, compared with each found file's name ignoring case. A
            // missing Spec gives the empty string, which matches no file, so the Spec list comes
            // back empty.
            string spec = IniHelper.GetSetting("AddIn", "Spec", DefaultConfigFile, string.Empty);
            // Only the top level of AddIn is searched. Add-ins in subfolders are not listed.
            return Directory.GetFiles(folder, "*.addin")
                .Where(file => all || string.Equals(Path.GetFileName(file), spec, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        /// <summary>
        /// The platform add-in folders listed in Default.ini, separated by ';', that exist.
        /// </summary>
        public static List<string> GetPlatformAllAddInFolders()
        {
            string folders = IniHelper.GetSetting("AddIn", "Folders", DefaultConfigFile, string.Empty);
            // For example, "a; b;;c" splits into three entries, the empty one dropped. Each entry
            // is trimmed and has its %VARIABLES% expanded, and only folders that exist at this
            // moment are kept.
            return folders.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(folder => Environment.ExpandEnvironmentVariables(folder.Trim()))
                .Where(Directory.Exists)
                .ToList();
        }

        /// <summary>
        /// Copies each file into folder, overwriting, or deletes its namesake there when copy is
        /// false.
        /// </summary>
        public static void GetOrDelAddinFile(string folder, List<string> files, bool copy)
        {
            foreach (string file in files)
            {
                string target = Path.Combine(folder, Path.GetFileName(file));
                if (copy)
                {
                    // The true argument replaces a file of the same name. A failing copy throws
                    // and stops the loop, so the later files are neither copied nor deleted.
                    File.Copy(file, target, true);
                }
                else if (File.Exists(target))
                {
                    // Only the file name links source and target, so any file of that name in
                    // folder is deleted whatever its content. Names not present are passed over.
                    File.Delete(target);
                }
            }
        }

        /// <summary>
        /// Leaves each platform folder with the Spec add-in and none of the solution's others.
        /// </summary>
        public static void CopySpecAddInFile()
        {
            List<string> all = GetSourceAddInFile(true);
            List<string> spec = GetSourceAddInFile(false);
            foreach (string folder in GetPlatformAllAddInFolders())
            {
                // Delete must come before copy: the Spec file is also in all, so reversing these
                // two calls would delete the copy just made.
                GetOrDelAddinFile(folder, all, false);
                GetOrDelAddinFile(folder, spec, true);
            }
        }

        private static string GetProductSetting(string key)
        {
            // Every product fact comes from [Product] in Default.ini. A missing key gives the
            // empty string.
            return IniHelper.GetSetting("Product", key, DefaultConfigFile, string.Empty);
        }

        private static bool IsType(string type)
        {
            // Matches ignoring case, so "tunnel" satisfies IsTunnel. A missing Type reads as
            // empty, and then every Is method returns false.
            return string.Equals(GetProductSetting("Type"), type, StringComparison.OrdinalIgnoreCase);
        }
    }
}
