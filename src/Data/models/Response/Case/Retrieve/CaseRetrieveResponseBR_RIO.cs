/*
 * Wraps CaseRetrieveBodyBR_RIO under Body; Body is null when the JSON lacks it.
 */
namespace Data.models.Response.Case.Retrieve
{
    public class CaseRetrieveResponseBR_RIO
    {
        public CaseRetrieveBodyBR_RIO Body { get; set; }
    }
}
