/*
 * Holds NumeroCaso, the body nested under NewRequestResponse.Body.
 */
namespace Data.models.Response.Case.Create
{
    public class NewRequestBody
    {
        public string NumeroCaso { get; set; }
    }
}
