/*
 * Wraps NewRequestEmergenciesBody under Body; Body is null when the JSON lacks it.
 */
namespace Data.models.Response.Case.Create
{
    public class NewRequestEmergenciesResponse
    {
        public NewRequestEmergenciesBody Body { get; set; }
    }
}
