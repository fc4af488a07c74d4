/*
 * HistoricalConsumptionFragment hands this Lista to the adapter; a null Lista makes it show the
 * fail state.
 */
using System.Collections.Generic;

namespace Data.models.Response.Consumption.Retrieve
{
    public class GetHistoricalConsumptionsBodyBR_RIO
    {
        public List<GetHistoricalConsumptionsListaBR_RIO> Lista { get; set; }
    }
}
