namespace Data.models.Response.User.Create
{
    /// <summary>
    /// A consent text: id "119" the terms, "120" the privacy policy.
    /// </summary>
    public class Consent
    {
        public string Id { get; set; }
        public string Description { get; set; }
    }
}
