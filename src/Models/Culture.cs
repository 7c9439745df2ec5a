/*
 * Switches the current thread's formatting and UI culture by name, with shortcuts for Persian
 * (Iran) and US English.
 */
using System.Globalization;
using System.Threading;

namespace DalveTro.Models
{
    public static class Culture
    {
        public static void SetCultureInfo(string culture)
        {
            // Only the calling thread changes; other threads keep their own culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
        }

        public static void SetCultureInfoFa()
        {
            SetCultureInfo("fa-IR");
        }

        public static void SetCultureInfoEn()
        {
            SetCultureInfo("en-us");
        }
    }

}
