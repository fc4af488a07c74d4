namespace Data.models.Request.User.Retrieve
{
    /// <summary>
    /// An old account's credentials.
    /// </summary>
    public class Account
    {
        public string username { get; set; }
        public string password { get; set; }
        public string legacyChannel { get; set; }
    }
}
