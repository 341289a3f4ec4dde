using System;
using WelviVio.LIB;

namespace WelviVio.Public.Encrypt
{
    /// <summary>
    /// The licence state of the running program, held by the checker that the software type asks
    /// for.
    /// </summary>
    public static class Program
    {
        private static LicenseCheckBase checker;

        /// <summary>
        /// False until a check has granted a licence.
        /// </summary>
        public static bool LicenseValide
        {
            get
            {
                return checker != null && checker.IsLicensed();
            }
        }

        /// <summary>
        /// The first call creates the checker: the trial checker for software type 1, the licence
        /// server checker for any other. Every call runs its initialization again.
        /// </summary>
        public static bool CheckLicenseNow()
        {
            if (checker == null)
            {
                if (1 == Product.GetSoftWareType())
                {
                    checker = new Licensing2.TrialLicenseChecker();
                }
                else
                {
                    checker = new Licensing.LicenseChecker();
                }
            }
            checker.InitializeLicense();
            return LicenseValide;
        }

        /// <summary>
        /// The update service is the maker's server, which is not part of this library, so no
        /// update is made.
        /// </summary>
        public static bool OnUpdate(IntPtr owner)
        {
            return false;
        }

        public static string GetUpdateLastError()
        {
            return "No update service is available.";
        }
    }
}
