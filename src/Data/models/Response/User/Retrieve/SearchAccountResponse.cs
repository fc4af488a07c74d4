/*
 * The accounts array of AccountInfo entries, null when the JSON has no accounts key.
 */
namespace Data.models.Response.User.Retrieve
{
    public class SearchAccountResponse
    {
        public AccountInfo[] accounts { get; set; }
    }
}
