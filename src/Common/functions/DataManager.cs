using System;
using System.Collections.Generic;
using Data.models.Request.User.Retrieve;
using Data.models.Response.User.Create;
using Data.models.Response.User.Retrieve;
using Data.models.Session;
using Realms;

namespace Common.functions
{
    /// <summary>
    /// State shared between screens, and the phone's Realm.
    /// </summary>
    public static class DataManager
    {
        public static Realm RealmInstance => Realm.GetInstance();

        #region - Supplies -
        /// <summary>
        /// True once a main supply has been assigned.
        /// </summary>
        public static bool LoadSupply { get; set; }
        /// <summary>
        /// True while the home screen validates and loads the customer's data.
        /// </summary>
        public static bool LoadingHome { get; set; }
        public static DateTime RefreshResume { get; set; }
        public static bool ReloadViewResumen { get; set; }
        #endregion

        #region - User management -
        /// <summary>
        /// The consents JSON (a RetrieveConsentsResponse) the consent screen shows.
        /// </summary>
        public static string UserConsents { get; set; }
        public static bool IsMigratrionProcess { get; set; }
        /// <summary>
        /// The old account being moved to the unified login.
        /// </summary>
        public static Account UniqueIDAccount { get; set; } = new Account();
        public static string MigrationToken { get; set; }
        /// <summary>
        /// The migrating customer's e-mail and document.
        /// </summary>
        public static AccountInfo UserDataMigration { get; set; }
        public static string EvvanixId { get; set; }
        public static ReverseMergeResponse reverseResponse { get; set; }
        public static GetUserAccountsResponse UserAccounts { get; set; }
        public static List<Account> MergeAccounts { get; set; }
        public static bool FromUserManagement { get; set; }
        public static bool AfterResetFlow { get; set; }
        /// <summary>
        /// The signed-in or newly created unified account.
        /// </summary>
        public static AccountInfo AccountInfoResponse { get; set; }
        public static UserSession UserSession { get; set; }
        #endregion
    }
}
