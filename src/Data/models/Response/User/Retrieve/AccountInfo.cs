namespace Data.models.Response.User.Retrieve
{
    /// <summary>
    /// A unified account's data: its e-mail and the customer's document.
    /// </summary>
    public class AccountInfo
    {
        public string email { get; set; }
        public string personalId { get; set; }
        public string personalIdCountry { get; set; }
    }
}
