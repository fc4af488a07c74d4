using System.Globalization;

namespace BradeLia.Droid.Modules.Utils
{
    public static class StringFormat
    {
        /// <summary>
        /// An address as the lists show it: title-cased, e.g. "RUA DAS FLORES, 10" to "Rua Das
        /// Flores, 10"; "-" when there is none.
        /// </summary>
        public static string SetFormatText(string text)
        {
            return string.IsNullOrWhiteSpace(text) ? "-" : CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.Trim().ToLower());
        }
    }
}
