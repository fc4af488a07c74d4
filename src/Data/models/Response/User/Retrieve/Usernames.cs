/*
 * Holds the email string nested under UserAccount.usernames.
 */
namespace Data.models.Response.User.Retrieve
{
    public class Usernames
    {
        public string email { get; set; }
    }
}
