/*
 * Decides whether a module may be used, based on the product's software type and the global
 * LicenseValide flag in Program. For type 1 it rechecks the license without asking. For any other
 * type it asks the user before rechecking.
 */
using System.Text;

namespace WelviVio.LIB
{
    public class EMIAutorizeCheck
    {
        /// <param name="prodId">要检查的二级模块ID</param>
        public static bool IsEmiAuthorizeOk(EMIModuleType prodId)
        {
            return EMIAutorizeCheck.IsEddProAuthorizeOk(prodId);
        }

        /// <summary>
        /// 判断当前二级模块授权否
        /// </summary>
        public static bool IsEddProAuthorizeOk(EMIModuleType prodId)
        {
            int softwareType = Product.GetSoftWareType();
            // After CheckLicenseNow runs, the flag is read again, and that value is what decides
            // the result.
            if (1 == softwareType)
            {
                if (WelviVio.Public.Encrypt.Program.LicenseValide)
                {
                    return true;
                }
                WelviVio.Public.Encrypt.Program.CheckLicenseNow();
                if (WelviVio.Public.Encrypt.Program.LicenseValide)
                {
                    return true;
                }
                return false;
            }
            else
            {
                if (IsBitAnLicenseOk(prodId))
                {
                    return true;
                }
                return false;
            }
        }

        public static bool IsBitAnLicenseOk(EMIModuleType moduleType)
        {
            bool bRet = WelviVio.Public.Encrypt.Program.LicenseValide;
            if (!bRet)
            {
                // If the user picks Cancel, the result is false and the license is not rechecked.
                if (System.Windows.MessageBox.Show(StringTable.ResourceStrings.GetString(8968), StringTable.ResourceStrings.GetString(3002), System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.OK)
                {
                    bRet = WelviVio.Public.Encrypt.Program.CheckLicenseNow();
                }
            }
            return bRet;
        }
    }
}
