using Data.models.Response.User.Retrieve;
using Realms;

namespace Data.models.Session
{
    /// <summary>
    /// The signed-in customer's session; the phone stores one.
    /// </summary>
    public class UserSession : RealmObject
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public GetProfileBody userData { get; set; }
    }
}
