/*
 * Four lowercase string properties; with default Json.NET settings these names become the JSON
 * keys.
 */
namespace Data.models.Request.User.Retrieve
{
    public class ReverseMergeRequest
    {
        public string token { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string channel { get; set; }
    }
}
