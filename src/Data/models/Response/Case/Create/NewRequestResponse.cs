/*
 * Wraps NewRequestBody under Body; Body is null when the JSON lacks it.
 */
namespace Data.models.Response.Case.Create
{
    public class NewRequestResponse
    {
        public NewRequestBody Body { get; set; }
    }
}
