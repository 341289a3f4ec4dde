/*
 * Works out whether the product may run under a trial license, using a TrialLicense object's
 * status together with dates and counters that are mirrored between INI files and a per-user
 * registry key. CheckLicense builds trialLicense from the product ID, name and version, then
 * CheckTrialLicense loads the stored code, validates it and reports the remaining days or
 * executions through Product and message boxes. VerifyLicense uses the same trialLicense object,
 * so CheckLicense has to run first. The helpers read each stored value from both the registry and
 * an INI file and keep the earlier or later of the two. Results are left in the inherited
 * licenseValid and statusMessage fields.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using Microsoft.Win32;

using Welvivio.ProductLicense;
using WelviVio.LIB;
using WelviVio.Public.Encrypt;

namespace Licensing2
{
    internal class TrialLicenseChecker : LicenseCheckBase
    {
        private static BackgroundWorker backgroundWorker;
        /// <summary>
        /// Set to true only by CheckConfigExpiration, when it shows the near-expiry warning.
        /// </summary>
        private bool expiryWarningShown;

        /// <summary>
        /// Both config paths have environment variables already expanded, so they can be passed
        /// straight to IniHelper and File calls.
        /// </summary>
        private readonly string primaryConfigFile;
        private readonly string secondaryConfigFile;
        /// <summary>
        /// The registry key path and the INI section end with the software version, so each version
        /// reads and writes its own values.
        /// </summary>
        private readonly string registryKeyPath;
        private readonly string iniSection;

        /// <summary>
        /// Starts at 129600, which CalculateRemainingDays turns into 0 remaining days.
        /// LoadUsageCounter later replaces it with the stored value.
        /// </summary>
        private int usageCounter;
        private int remainingDays;

        private string storedLicenseCode;
        private string secondaryLicenseCode;
        private TrialLicense fileLicense;
        private TrialLicense secondaryLicense;
        private string licenseCode;
        private TrialLicense trialLicense;
        /// <summary>
        /// Both paths start empty and are filled lazily by their getters, then cached.
        /// </summary>
        private string licenseFilePath;
        private string sharedLicenseFilePath;

        public TrialLicenseChecker()
        {
            {
                primaryConfigFile = Environment.ExpandEnvironmentVariables(StringTable.ResourceStrings.GetString(8074));
                secondaryConfigFile = Environment.ExpandEnvironmentVariables(StringTable.ResourceStrings.GetString(8170));
                registryKeyPath = StringTable.ResourceStrings.GetString(8266) + Product.GetSoftWareVer();
                iniSection = StringTable.ResourceStrings.GetString(8320) + Product.GetSoftWareVer();
                usageCounter = 129600;
                licenseFilePath = string.Empty;
                sharedLicenseFilePath = string.Empty;
                licenseValid = false;
            }
        }

        /// <summary>
        /// Has to run before VerifyLicense, because VerifyLicense and CheckTrialLicense use the
        /// trialLicense created here.
        /// </summary>
        public override bool CheckLicense()
        {
            trialLicense = new TrialLicense((int)GetProductId());
            trialLicense.ProductName = GetProductName();
            trialLicense.ProductVersion = Product.GetSoftWareVer();

            licenseValid = CheckTrialLicense();
            return licenseValid;
        }

        public override bool IsLicensed()
        { return licenseValid; }

        public override bool VerifyLicense()
        {
            if (ConfigureTrialLicense())
            {
                if (CheckTrialLicense())
                    return true;

                // Configuration succeeded but the new code still failed validation. The message
                // ends with the license's error code.
                statusMessage = StringTable.ResourceStrings.GetString(8334) + trialLicense.ErrorCode;
            }
            else
            {
                statusMessage = StringTable.ResourceStrings.GetString(8368) + trialLicense.ErrorCode;
            }
            return false;
        }

        public override void Refresh()
        {
        }

        /// <summary>
        /// Reads an encrypted expiry date from the product's default config file, decrypts it and
        /// converts it. Any failure in reading, decrypting or converting falls back to the fixed
        /// date. When the trial has expired it records 0 days and software type 3.
        /// </summary>
        private bool CheckConfigExpiration()
        {
            DateTime dateTime = new DateTime(2015, 9, 30);

            try
            {
                dateTime = Convert.ToDateTime(WelviVio.Public.Encrypt.HYStringEncryptUtility.
                    Decrypt(WelviVio.LIB.IniHelper.GetSetting(StringTable.ResourceStrings.GetString(7686),
                        StringTable.ResourceStrings.GetString(8394), Product.DefaultConfigFile, StringTable.ResourceStrings.GetString(8416))));
            }
            catch
            {
                dateTime = new DateTime(2015, 9, 30);
            }

            Product.SaveTrialExpirationType(1);
            // The comparison is strict, so a date equal to the current time counts as expired.
            if (DateTime.Now < dateTime)
            {
                licenseValid = true;

                // TimeSpan.Days truncates. For example, 5 days and 23 hours left gives 5, which
                // triggers the warning below.
                int days = (dateTime - DateTime.Now).Days;
                Product.SaveTrialExecutionDays(days);

                // Fires for 0 to 5 whole days left.
                if (days < 6)
                {
                    expiryWarningShown = true;
                    MessageBox.Show(string.Format(StringTable.ResourceStrings.GetString(8516), days));
                }

                statusMessage = string.Empty;
            }
            else
            {
                Product.SaveTrialExecutionDays(0);
                statusMessage = StringTable.ResourceStrings.GetString(8552);
                licenseValid = false;
                Product.SaveSoftWareType(3);
            }

            return licenseValid;
        }

        /// <summary>
        /// Writes the formatted date and the current usageCounter to the primary INI file and the
        /// registry. Exceptions are swallowed, so a failure can leave only some of the four values
        /// written.
        /// </summary>
        private void SaveExpirationDate(DateTime expriedDate)
        {
            try
            {
                string str = FormatDate(expriedDate);
                WelviVio.LIB.IniHelper.WriteSetting(iniSection, StringTable.ResourceStrings.GetString(8586),
                    str, primaryConfigFile);
                WriteRegistryString(StringTable.ResourceStrings.GetString(8586), str);
                WelviVio.LIB.IniHelper.WriteSetting(iniSection, StringTable.ResourceStrings.GetString(8606),
                    usageCounter, primaryConfigFile);
                WriteRegistryInt(StringTable.ResourceStrings.GetString(8606), usageCounter);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The order matters: the first-run date is recorded first, and CalculateRemainingDays
        /// depends on the usageCounter loaded just before it.
        /// </summary>
        private void UpdateTrialState()
        {
            UpdateFirstRunDate();
            usageCounter = LoadUsageCounter();
            remainingDays = CalculateRemainingDays();
        }

        /// <summary>
        /// When the registry or secondary INI value is missing, its default is today's date, and
        /// Later keeps the later of the two dates. Only an exception gives the fixed fallback date.
        /// </summary>
        private DateTime LoadSecondaryExpirationDate()
        {
            DateTime dateTime = new DateTime(2017, 11, 30);

            try
            {
                string text0 = ReadRegistryString(StringTable.ResourceStrings.GetString(8586), FormatDate(DateTime.Now));
                DateTime dateTime0 = ParseDate(text0);
                string text1 = WelviVio.LIB.IniHelper.GetSetting(iniSection, StringTable.ResourceStrings.GetString(8586), secondaryConfigFile, FormatDate(DateTime.Now));
                DateTime dateTime1 = ParseDate(text1);
                dateTime = Later(dateTime0, dateTime1);
            }
            catch (Exception ex)
            {
                string str = ex.Message;
                dateTime = new DateTime(2017, 11, 30);
            }

            return dateTime;
        }

        private void SaveSecondaryExpirationDate(DateTime expriedDate)
        {
            try
            {
                string text = FormatDate(expriedDate);
                WelviVio.LIB.IniHelper.WriteSetting(iniSection, StringTable.ResourceStrings.GetString(8586), text, secondaryConfigFile);
                WriteRegistryString(StringTable.ResourceStrings.GetString(8586), text);
            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }
        }

        /// <summary>
        /// Keeps the earlier of the registry and primary INI first-run dates and writes it back to
        /// both, along with the software version. A missing value defaults to now, so the first
        /// call records the current date.
        /// </summary>
        private DateTime UpdateFirstRunDate()
        {
            try
            {
                string text0 = ReadRegistryString(StringTable.ResourceStrings.GetString(7902), FormatDate(DateTime.Now));
                DateTime dateTime0 = ParseDate(text0);
                string text1 = WelviVio.LIB.IniHelper.GetSetting(iniSection, StringTable.ResourceStrings.GetString(7902), primaryConfigFile, FormatDate(DateTime.Now));
                DateTime dateTime1 = ParseDate(text1);
                DateTime dateTime = Earlier(dateTime0, dateTime1);
                WelviVio.LIB.IniHelper.WriteSetting(iniSection, StringTable.ResourceStrings.GetString(8638), Product.GetSoftWareVer(), primaryConfigFile);
                WelviVio.LIB.IniHelper.WriteSetting(iniSection, StringTable.ResourceStrings.GetString(7902), FormatDate(dateTime), primaryConfigFile);
                WriteRegistryString(StringTable.ResourceStrings.GetString(7902), FormatDate(dateTime));
                return dateTime;
            }
            catch
            {
                // Any exception returns this fixed date and writes nothing.
                return new DateTime(2016, 4, 21);
            }
        }

        /// <summary>
        /// The larger of the INI and registry counters wins, with missing values read as 0. For
        /// example, INI 1440 and registry 720 give 1440.
        /// </summary>
        private int LoadUsageCounter()
        {
            int num = WelviVio.LIB.IniHelper.GetIntSetting(iniSection, StringTable.ResourceStrings.GetString(8606), primaryConfigFile, 0);

            try
            {
                int num1 = ReadRegistryInt(StringTable.ResourceStrings.GetString(8606), 0);
                return (num > num1) ? num : num1;
            }
            catch
            {
                return num;
            }
        }

        private int CalculateRemainingDays()
        {
            // Integer division. For example, usageCounter 1440 gives (129600 − 1440) / 720 = 178,
            // and 131040 gives −2, which the next line clamps to 0.
            int num = (129600 - usageCounter) / 720;
            int num2 = (num <= 0) ? 0 : num;
            Product.SaveTrialExpirationType(1);
            Product.SaveTrialExecutionDays(num2);
            return num2;
        }

        /// <summary>
        /// The result is negative when endDate is before startDate, and that value is still saved.
        /// </summary>
        private int CalculateDaysBetween(DateTime startDate, DateTime endDate)
        {
            int days = endDate.Subtract(startDate).Days;
            Product.SaveTrialExpirationType(1);
            Product.SaveTrialExecutionDays(days);
            return days;
        }

        private bool ConfigFileExists()
        {
            return File.Exists(primaryConfigFile);
        }

        /// <summary>
        /// Stamps today's date into the primary INI file and ORs the Hidden attribute into its
        /// existing attributes. Any failure resets usageCounter to 0.
        /// </summary>
        private void MarkPrimaryConfigFile()
        {
            try
            {
                WelviVio.LIB.IniHelper.WriteSetting(iniSection, StringTable.ResourceStrings.GetString(8656),
                    FormatDate(DateTime.Now), primaryConfigFile);
                FileAttributes attr = File.GetAttributes(primaryConfigFile);
                File.SetAttributes(primaryConfigFile, attr | FileAttributes.Hidden);
            }
            catch
            {
                usageCounter = 0;
            }
        }

        private void MarkSecondaryConfigFile()
        {
            try
            {
                WelviVio.LIB.IniHelper.WriteSetting(iniSection, StringTable.ResourceStrings.GetString(8656),
                    FormatDate(DateTime.Now), secondaryConfigFile);
                FileAttributes attr = File.GetAttributes(secondaryConfigFile);
                File.SetAttributes(secondaryConfigFile, attr | FileAttributes.Hidden);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The format string comes from resources. ParseDate must be able to read it back.
        /// </summary>
        private string FormatDate(DateTime date)
        {
            return date.ToString(StringTable.ResourceStrings.GetString(7790));
        }

        /// <summary>
        /// Unparseable or null text becomes the current time, so a damaged stored date is treated
        /// as today.
        /// </summary>
        private DateTime ParseDate(string fileTime)
        {
            DateTime result;

            try
            {
                result = DateTime.Parse(fileTime);
            }
            catch
            {
                result = DateTime.Now;
            }

            return result;
        }

        /// <summary>
        /// When the two dates are equal, fileDate is returned. Later behaves the same way.
        /// </summary>
        private DateTime Earlier(DateTime regDate, DateTime fileDate)
        {
            if (!(regDate < fileDate))
                return fileDate;
            return regDate;
        }

        private DateTime Later(DateTime regDate, DateTime fileDate)
        {
            if (!(regDate > fileDate))
                return fileDate;
            return regDate;
        }

        private bool IsFileDateEarlier(DateTime regDate, DateTime fileDate)
        {
            return fileDate < regDate;
        }

        /// <summary>
        /// CreateSubKey opens the key under HKEY_CURRENT_USER or creates it, so even a read can
        /// create the key. Any error returns the supplied default.
        /// </summary>
        private string ReadRegistryString(string name, string value)
        {
            try
            {
                RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(registryKeyPath);
                string text = (string)registryKey.GetValue(name, value);
                registryKey.Close();
                return text;
            }
            catch
            {
                return value;
            }
        }

        private int ReadRegistryInt(string name, int value)
        {
            try
            {
                RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(registryKeyPath);
                // The cast throws if the stored value is not an int, for example a string. The
                // catch then returns the default.
                int num = (int)registryKey.GetValue(name, value);
                registryKey.Close();
                return num;
            }
            catch
            {
                return value;
            }
        }

        private void WriteRegistryString(string name, string value)
        {
            try
            {
                RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(registryKeyPath);
                registryKey.SetValue(name, value);
                registryKey.Close();
            }
            catch
            {
            }
        }

        private void WriteRegistryInt(string name, int value)
        {
            try
            {
                RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(registryKeyPath);
                registryKey.SetValue(name, value);
                registryKey.Close();
            }
            catch
            { }
        }

        /// <summary>
        /// Loads the code from the product license file and validates it. If that fails, it runs
        /// configuration, saves the new code and calls itself again. It then checks the expiration
        /// date the same way CheckTrialLicense does.
        /// </summary>
        private bool CheckFileLicense()
        {
            storedLicenseCode = LoadLicenseCode();

            fileLicense = new TrialLicense((int)GetProductId());
            fileLicense.ProductName = GetProductName();
            fileLicense.ProductVersion = Product.GetSoftWareVer();
            fileLicense.LicenseCode = storedLicenseCode;
            fileLicense.UpdateLicense();
            licenseValid = fileLicense.GetLicense();

            if (!licenseValid)
            {
                if (!ConfigureLicense(fileLicense))
                {
                    statusMessage = StringTable.ResourceStrings.GetString(8368) + fileLicense.ErrorCode;
                    return false;
                }

                CheckFileLicense();
            }

            LicenseStatus status;
            status = new LicenseStatus();
            fileLicense.GetLicenseStatus(ref status);
            DateTime dateTime = DateTime.Now;
            DateTime dateTime2 = status.LKDT;
            TimeSpan timeSpan = dateTime2 - dateTime;
            // If the status's LKDT lies later than the current time, the license is marked
            // invalid. Otherwise the whole days until ExpirationDate are saved, and 0 to 5 days
            // trigger a warning.
            if (status.HasExpirationDateLimit)
            {
                if (timeSpan.TotalMinutes > 0.0)
                {
                    statusMessage = string.Format(StringTable.ResourceStrings.GetString(8678), dateTime2, dateTime);
                    licenseValid = false;
                }
                else
                {
                    int days = (status.ExpirationDate - dateTime).Days;
                    Product.SaveTrialExpirationType(1);
                    Product.SaveTrialExecutionDays(days);
                    if (days < 6)
                    {
                        statusMessage = string.Format(StringTable.ResourceStrings.GetString(8784), days);
                        MessageBox.Show(statusMessage);
                    }
                }
            }

            return licenseValid;
        }

        private bool CheckTrialLicense()
        {
            // The static loader fills licenseCode by reference for this product ID before the code
            // is applied and validated.
            TrialLicense.LoadLicenseCode((int)GetProductId(), ref licenseCode);
            trialLicense.LicenseCode = licenseCode;
            trialLicense.UpdateLicense();
            licenseValid = trialLicense.GetLicense();
            if (!licenseValid)
            {
                return false;
            }

            LicenseStatus status;
            status = new LicenseStatus();
            trialLicense.GetLicenseStatus(ref status);
            DateTime dateTime = DateTime.Now;
            DateTime dateTime2 = status.LKDT;
            TimeSpan timeSpan = dateTime2 - dateTime;
            int errorCode;
            if (status.HasExpirationDateLimit)
            {
                // This returns early, so the execution-limit check below is skipped.
                if (timeSpan.TotalMinutes > 0.0)
                {
                    statusMessage = string.Format(StringTable.ResourceStrings.GetString(8678), dateTime2, dateTime);
                    licenseValid = false;
                    return false;
                }

                Product.SaveTrialExpirationType(1);
                int days = (status.ExpirationDate - dateTime).Days;
                Product.SaveTrialExecutionDays(days);
                if (days < 6)
                {
                    statusMessage = string.Format(StringTable.ResourceStrings.GetString(8784), days);
                    MessageBox.Show(statusMessage);
                }
            }

            // Despite its name, errorCode holds the status's ExecutionCounter.
            errorCode = status.ExecutionCounter;
            if (status.HasExecutionLimit)
            {
                // When both limits are set, expiration type 0 is written after type 1, so the
                // execution limit is the one that ends up stored.
                Product.SaveTrialExpirationType(0);
                Product.SaveTrialExecutionCounter(errorCode);
                if (errorCode < 6)
                {
                    statusMessage = string.Format(StringTable.ResourceStrings.GetString(8824), status.ExecutionCounter);
                    MessageBox.Show(statusMessage);
                }
                else
                {
                    statusMessage = string.Empty;
                }
            }

            return licenseValid;
        }

        private bool ConfigureTrialLicense()
        {
            // licenseValid is cleared first, so a failed configuration leaves it false.
            licenseValid = false;
            if (trialLicense.ConfigLicense())
            {
                licenseCode = trialLicense.LicenseCode;
                SaveLicenseCode(licenseCode);
                return true;
            }
            return false;
        }

        private bool ConfigureLicense(TrialLicense license, bool useSharedFile = false)
        {
            licenseValid = false;
            if (license.ConfigLicense())
            {
                licenseCode = license.LicenseCode;
                if (!useSharedFile)
                    SaveLicenseCode(licenseCode);
                else
                    SaveSharedLicenseCode(licenseCode);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Formats the ID with a format string from resources, then swaps the first two character
        /// pairs. For example, formatted text "ABCD…" gives "CDAB" plus a suffix. Formatted text
        /// shorter than four characters makes Substring throw.
        /// </summary>
        private static string GetLicenseFileName(uint uiID)
        {
            string text = uiID.ToString(StringTable.ResourceStrings.GetString(8864));
            string v1 = text.Substring(0, 2);
            string v2 = text.Substring(2, 2);

            return v2 + v1 + StringTable.ResourceStrings.GetString(8872);
        }

        private string GetLicenseFilePath()
        {
            if (string.IsNullOrEmpty(licenseFilePath))
            {
                string v0 = Environment.ExpandEnvironmentVariables(StringTable.ResourceStrings.GetString(8884));
                string str2 = GetLicenseFileName(GetProductId()) + StringTable.ResourceStrings.GetString(8956);
                licenseFilePath = Path.Combine(v0, str2);
            }

            return licenseFilePath;
        }

        private string GetSharedLicenseFilePath()
        {
            if (string.IsNullOrEmpty(sharedLicenseFilePath))
            {
                string v0 = Environment.ExpandEnvironmentVariables(StringTable.ResourceStrings.GetString(8884));
                // The fixed ID 79 is used instead of the product ID, so every product resolves to
                // the same shared file.
                string str2 = GetLicenseFileName(79u) + StringTable.ResourceStrings.GetString(8956);
                sharedLicenseFilePath = Path.Combine(v0, str2);
            }

            return sharedLicenseFilePath;
        }

        /// <summary>
        /// StreamWriter overwrites any existing file with a single line. Exceptions are not caught
        /// here and reach the caller.
        /// </summary>
        private void SaveSharedLicenseCode(string code)
        {
            StreamWriter sw = new StreamWriter(GetSharedLicenseFilePath());
            sw.WriteLine(code);
            sw.Close();
        }

        private void SaveLicenseCode(string code)
        {
            StreamWriter sw = new StreamWriter(GetLicenseFilePath());
            sw.WriteLine(code);
            sw.Close();
        }

        /// <summary>
        /// Returns an empty string when the file does not exist. ReadLine returns null for an empty
        /// file.
        /// </summary>
        private string LoadLicenseCode()
        {
            string licenseFile = GetLicenseFilePath();
            if (!File.Exists(licenseFile))
            {
                return string.Empty;
            }

            StreamReader sr = new StreamReader(licenseFile);
            string result = sr.ReadLine();
            sr.Close();
            return result;
        }

        private string LoadSharedLicenseCode()
        {
            string licenseFile = GetSharedLicenseFilePath();
            if (!File.Exists(licenseFile))
            {
                return string.Empty;
            }

            StreamReader sr = new StreamReader(licenseFile);
            string result = sr.ReadLine();
            sr.Close();
            return result;
        }
    }
}
