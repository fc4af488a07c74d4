namespace Data.services.Result
{
    /// <summary>
    /// What a backend call gave: the typed body on success, the service's own status code, and the
    /// message of a refusal.
    /// </summary>
    public class ServiceResponse
    {
        public bool Success { get; set; }
        public int StatusCode { get; set; }
        public object ResponseBody { get; set; }
        public string Message { get; set; }
        public bool SslHandshakeFailed { get; set; }
    }
}
