/*
 * One entry of GetUserAccountsResponse.Users; usernames is nested and can be null.
 */
namespace Data.models.Response.User.Retrieve
{
    public class UserAccount
    {
        public bool isEvvanixId { get; set; }
        public Usernames usernames { get; set; }
        public string legacyChannel { get; set; }
    }
}
