using System;
using System.Globalization;

namespace BradeLia.Droid.Modules.Utils
{
    public static class DateUtils
    {
        /// <summary>
        /// The backend's ISO date and time ("2026-12-15T18:30:00") as the protocol screens show it,
        /// "dd/MM/yyyy HH:mm"; empty when it cannot be read.
        /// </summary>
        public static string ConvertDateOnProtocolQuery(string dateTime)
        {
            return DateTime.TryParse(dateTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out var value)
                ? value.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture)
                : string.Empty;
        }
    }
}
