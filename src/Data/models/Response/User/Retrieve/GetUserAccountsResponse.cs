namespace Data.models.Response.User.Retrieve
{
    /// <summary>
    /// The accounts of a customer's e-mail and document: the unified one and the old ones.
    /// </summary>
    public class GetUserAccountsResponse
    {
        public UserAccount[] Users { get; set; }
    }
}
