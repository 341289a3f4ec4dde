/*
 * Static accessors that pass requests on to the generated Properties.Resources class for images,
 * icons and strings.
 */
using System.Drawing;

namespace WelviVio.LIB
{
    public static class Resource
    {
        public static System.Drawing.Image GetImage(string name)
        {
            // Uses the resource culture. A resource that is not an Image makes the cast throw
            // InvalidCastException, and a missing name returns null.
            return (System.Drawing.Image)Properties.Resources.ResourceManager.GetObject(name, Properties.Resources.Culture);
        }

        public static System.Drawing.Icon WelviVioIcon
        {
            get
            {
                return Properties.Resources.WelviVio;
            }
        }

        public static System.Drawing.Icon DortelinIcon
        {
            get
            {
                return Properties.Resources.Dortelin;
            }
        }
 

        public static string Company
        {
            get
            {
                return Properties.Resources.WelviVioCompany;
            }
        }

        public static string MessageBoxTitle
        {
            get
            {
                return Properties.Resources.MessageBoxTitle;
            }
        }
    }
}
