/*
 * Obtains a product license at startup and then rechecks it periodically on a background thread.
 * InitializeLicense takes the product id and server from INI settings and tries to get a license,
 * falling back to ActivateLicense on failure. It then stores the resulting server and starts the
 * monitor. The monitor sleeps for the shared interval and calls VerifyLicense, which counts
 * consecutive failed checks and marks the license invalid once the count reaches maxFailures.
 */
using System;
using WelviVio.LIB;
using Welvivio.ProductLicense;


namespace Licensing
{

    class LicenseChecker : LicenseCheckBase
    {
        System.Threading.Thread monitorThread;

        private BitAnswerLicense license;

        private int failureCount;

        /// <summary>
        /// Static, so every instance shares it: constructing a checker replaces the interval for
        /// all of them, and the monitor reads it again before each sleep.
        /// </summary>
        private static int checkInterval;

        /// <summary>
        /// Number of consecutive failed checks before giving up; taken from the constructor's
        /// delaytimeout argument.
        /// </summary>
        protected int maxFailures;

        private readonly string localServer;

        public static int GetCheckInterval()
        {
            return checkInterval;
        }

        public static void SetCheckInterval(int value)
        {
            checkInterval = value;
        }

        public LicenseChecker(int sec = 1200, int delaytimeout = 5)
        {

            maxFailures = 5;

            localServer = "HomeAuto".ToLower();

            checkInterval = sec;

            maxFailures = delaytimeout;

            licenseValid = false;

            failureCount = 0;

        }

        public void StartMonitoring()
        {

            // Stops any earlier monitor thread of this instance before starting another.
            StopMonitoring();

            monitorThread = new System.Threading.Thread(MonitorLoop);

            monitorThread.Start(this);

        }

        public void StopMonitoring()
        {

            if (monitorThread != null)
            {

                monitorThread.Abort();

            }

        }

        public static void MonitorLoop(Object obj)
        {
            LicenseChecker lhase = (LicenseChecker)obj;
            if (lhase != null)
            {
                while (true)
                {

                    // Sleeps first, so the first check comes one interval after start; the default
                    // 1200 seconds gives 1,200,000 ms, or 20 minutes.
                    System.Threading.Thread.Sleep(checkInterval * 1000);

                    lhase.VerifyLicense();

                }
            }
        }

        public override void ReleaseLicense2()
        {

            if (license != null)
            {

                license.ReleaseLicense();

            }
        }

        public override bool InitializeLicense()
        {
            string sServer = GetServerSetting();

            // Add defaults to 1, so the product id comes from GetProductId unless the setting is
            // explicitly 0.
            if (GetAddSetting() == 0)
            {
                license = new BitAnswerLicense(Convert.ToInt32(79));
                license.ProductId = Convert.ToInt32(79);
            }
            else
            {
                license = new BitAnswerLicense(Convert.ToInt32(GetProductId()));
                license.ProductId = Convert.ToInt32(GetProductId());

            }
            license.LicenseServer = sServer;
            licenseValid = license.GetLicense();
            if (licenseValid)
            {
                SaveServer(sServer);
            }
            else
            {
                ActivateLicense();
            }
            if (licenseValid)
            {
                statusMessage = "License 申请OK!";
            }
            else
            {
                statusMessage = "License 申请Err. " + license.ErrorString;
            }
            // Read back because ActivateLicense may have changed the server, so the stored setting
            // matches the one actually used; the monitor starts whether or not a license was
            // obtained.
            sServer = license.LicenseServer;

            SaveServer(sServer);

            StartMonitoring();

            return licenseValid;
        }

        public override bool VerifyLicense()
        {
            if (license == null)
            {
                license = new BitAnswerLicense(Convert.ToInt32(GetProductId()));
                license.ProductId = Convert.ToInt32(GetProductId());
            }

            if (!license.CheckLicense())
            {
                failureCount++;
            }
            else
            {
                licenseValid = true;
                failureCount = 0;
            }
                
            // With the defaults, five failed checks in a row (about 100 minutes at 20-minute
            // intervals) reach the limit, while one success in between resets the count. The count
            // is not reset here, so every later failed check enters this branch again.
            if (failureCount >= maxFailures)
            {
                licenseValid = false;

                s2Y8q4cfyt();

                statusMessage = "检查超过时间，自动关机。";

            }
            return licenseValid;
        }

        public override bool ActivateLicense()
        {
            if (license.ConfigLicense())

            {
                // An empty server after configuration falls back to the local server name.
                if (license.LicenseServer == "")
                {
                    license.LicenseServer = "HomeAuto";
                }

                licenseValid = license.GetLicense();

                if (!licenseValid)
                {
                    statusMessage = "注册失败: " + license.ErrorString;

                    System.Windows.MessageBox.Show(statusMessage, "HYRegisterProUI", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                }
            }
            return licenseValid;
        }

        private string GetServerSetting()
        {
            return IniHelper.GetSetting("HYRegister", "Server", Product.ConfigFile, localServer);
        }

        private int GetAddSetting()
        {
            return Convert.ToInt32(IniHelper.GetSetting("HYRegister", "Add", Product.DefaultConfigFile, "1"));
        }

        private void SaveServer(string ip)
        {
            IniHelper.WriteSetting("HYRegister", "Server", ip, Product.ConfigFile);

            // Software type 2 is saved for the local server name (compared case-insensitively),
            // and 3 for any other server.
            if (String.Compare(ip, localServer, true) == 0)
            {
                Product.SaveSoftWareType(2);
            }
            else
            {
                Product.SaveSoftWareType(3);
            }
        }

        static LicenseChecker()
        {
            checkInterval = 1200;

        }
    }
}
