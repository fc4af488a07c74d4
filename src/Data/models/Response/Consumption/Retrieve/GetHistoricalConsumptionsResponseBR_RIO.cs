/*
 * HistoricalConsumptionFragment reads Body.Lista from this; a null Body leads to the fail state.
 */
namespace Data.models.Response.Consumption.Retrieve
{
    public class GetHistoricalConsumptionsResponseBR_RIO
    {
        public GetHistoricalConsumptionsBodyBR_RIO Body { get; set; }
    }
}
