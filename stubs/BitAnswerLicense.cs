// Stand-in for the maker's licence-server client (BitAnswerLicense). There is no licence server
// here: every request is refused, and no key, server or setting changes that.
namespace Welvivio.ProductLicense
{
    public class BitAnswerLicense
    {
        public BitAnswerLicense(int productId)
        {
            ProductId = productId;
            LicenseServer = string.Empty;
            ErrorString = string.Empty;
        }

        public int ProductId { get; set; }

        public string LicenseServer { get; set; }

        public string ErrorString { get; private set; }

        public bool GetLicense()
        {
            return Refuse();
        }

        public bool CheckLicense()
        {
            return Refuse();
        }

        public bool ConfigLicense()
        {
            return Refuse();
        }

        public void ReleaseLicense()
        {
        }

        private bool Refuse()
        {
            ErrorString = "No licence server is available.";
            return false;
        }
    }
}
