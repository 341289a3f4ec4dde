/*
 * Shows an information message with an OK button, titled from Resource.MessageBoxTitle.
 */
using System.Windows.Forms;

namespace WelviVio.LIB
{
    public static class HYMessageBox
    {
        public static void Information(string text)
        {
            MessageBox.Show(text, Resource.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
