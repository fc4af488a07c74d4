using System;
using System.Globalization;
using System.Threading.Tasks;
using Data.models.Home;
using Data.models.Response.User.Retrieve;
using Data.models.Session;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Common.functions
{
    public static class ValidationUtility
    {
        private static readonly CultureInfo brazil = new CultureInfo("pt-BR");

        #region - Session -
        /// <summary>
        /// Keeps the one stored session: the new one replaces any other.
        /// </summary>
        public static void SaveUserSession(string username, string password, GetProfileBody userData)
        {
            var realm = DataManager.RealmInstance;
            realm.Write(() =>
            {
                realm.RemoveAll<UserSession>();
                realm.Add(new UserSession { Username = username, Password = password, userData = userData });
            });
        }

        public static void SaveAccountInfo(AccountInfo accountInfo, string countryCode)
        {
            Preferences.Set("ACCOUNT_INFO_" + countryCode, JsonConvert.SerializeObject(accountInfo));
        }

        public static void CloseSession()
        {
            var realm = DataManager.RealmInstance;
            realm.Write(() => realm.RemoveAll<UserSession>());
            DataManager.UserSession = null;
        }

        public static Task DeleteSupplyPrincipal()
        {
            var realm = DataManager.RealmInstance;
            realm.Write(() => realm.RemoveAll<SupplyPrincipal>());
            return Task.CompletedTask;
        }
        #endregion

        #region - Formats -
        /// <summary>
        /// The date part of a date and time, e.g. "15/12/2026 18:30" to "15/12/2026"; empty when
        /// the value does not have the given format.
        /// </summary>
        public static string GetDateFromDateAndTime(string dateAndTime, string format, string dateFormat)
        {
            return DateTime.TryParseExact(dateAndTime, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var value)
                ? value.ToString(dateFormat, CultureInfo.InvariantCulture)
                : string.Empty;
        }

        public static string GetTimeFromDateAndTime(string dateAndTime, string format, string timeFormat)
        {
            return GetDateFromDateAndTime(dateAndTime, format, timeFormat);
        }

        /// <summary>
        /// A number with a comma or point decimal, in Brazil's format: "1234.5" gives "1.234,50";
        /// a missing or unreadable value gives "-".
        /// </summary>
        public static string FormattedAmount(string amount)
        {
            return decimal.TryParse(amount?.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var value)
                ? value.ToString("N2", brazil)
                : "-";
        }

        /// <summary>
        /// "MM/yyyy" to the short-year label "MM/yy", e.g. "03/2026" to "03/26"; empty when the
        /// value does not have that format.
        /// </summary>
        public static string StringDateShortYear(string monthAndYear)
        {
            return GetDateFromDateAndTime(monthAndYear, "MM/yyyy", "MM/yy");
        }
        #endregion
    }
}
