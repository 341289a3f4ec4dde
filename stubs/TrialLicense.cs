// Stand-in for the maker's trial-code library (TrialLicense, LicenseStatus). It grants nothing:
// every licence request is refused, whatever code, date or setting it is given.
using System;

namespace Welvivio.ProductLicense
{
    public struct LicenseStatus
    {
        public DateTime LKDT;
        public DateTime ExpirationDate;
        public bool HasExpirationDateLimit;
        public bool HasExecutionLimit;
        public int ExecutionCounter;
    }

    public class TrialLicense
    {
        // The error code of a refused request: no licence.
        private const int NoLicense = 1;

        public TrialLicense(int productId)
        {
            LicenseCode = string.Empty;
        }

        public string ProductName { get; set; }

        public string ProductVersion { get; set; }

        public string LicenseCode { get; set; }

        public int ErrorCode { get; private set; }

        public void UpdateLicense()
        {
        }

        public bool GetLicense()
        {
            ErrorCode = NoLicense;
            return false;
        }

        public bool ConfigLicense()
        {
            ErrorCode = NoLicense;
            return false;
        }

        public void GetLicenseStatus(ref LicenseStatus status)
        {
            status = new LicenseStatus();
        }

        public static void LoadLicenseCode(int productId, ref string code)
        {
            // No code is stored for any product here.
            code = string.Empty;
        }
    }
}
