/*
 * Two lowercase strings read from the reverse-merge answer, each null when absent.
 */
namespace Data.models.Response.User.Create
{
    public class ReverseMergeResponse
    {
        public string evvanixId { get; set; }
        public string accessToken { get; set; }
    }
}
