namespace WelviVio.Public.Encrypt
{
    /// <summary>
    /// The code's hidden strings stay hidden: Decrypt and DecryptEx give their argument back
    /// unchanged.
    /// </summary>
    public class HYStringEncryptUtility
    {
        public static string Decrypt(string text)
        {
            return text;
        }

        public string DecryptEx(string text)
        {
            return text;
        }
    }
}
