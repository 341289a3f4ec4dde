namespace WelviVio.LIB
{
    /// <summary>
    /// Base of the licence checkers: holds the result of the last check and its status message,
    /// and reads the product's id and name.
    /// </summary>
    public abstract class LicenseCheckBase
    {
        protected bool licenseValid;

        protected string statusMessage;

        public virtual bool CheckLicense()
        {
            return licenseValid;
        }

        public virtual bool IsLicensed()
        {
            return licenseValid;
        }

        /// <summary>
        /// Checks the licence, and runs the activation step when the check fails.
        /// </summary>
        public virtual bool InitializeLicense()
        {
            if (!CheckLicense())
            {
                ActivateLicense();
            }
            return licenseValid;
        }

        public virtual bool ActivateLicense()
        {
            return VerifyLicense();
        }

        public abstract bool VerifyLicense();

        public virtual void Refresh()
        {
        }

        public virtual void ReleaseLicense2()
        {
        }

        protected uint GetProductId()
        {
            return (uint)IniHelper.GetIntSetting("Product", "Id", Product.DefaultConfigFile, 0);
        }

        protected string GetProductName()
        {
            return Product.GetSoftWareName();
        }

        /// <summary>
        /// Releases the licence once the failed checks reach the limit. It returns, so it runs
        /// again on each later failed check.
        /// </summary>
        protected void s2Y8q4cfyt()
        {
            ReleaseLicense2();
        }
    }
}
