/*
 * Reads supplies from the service: the list for a document, one supply's detail, and its
 * consumption history. Each is a single GET whose task the caller awaits.
 */
using System;
using System.Threading.Tasks;
using Bussines.Base;
using Data.models.Response.Consumption.Retrieve;
using Data.models.Response.Supply.Retrive;
using Data.services;
using Data.services.Result;

namespace Bussines.Facade
{
    public class SupplyBusinessFacade : BusinessBase<SupplyBusinessFacade>
    {
        /// <summary>
        /// The supplies of a document, digits only.
        /// </summary>
        public Task<ServiceResponse> Supply(string documentNumber)
        {
            // The document goes into the query string escaped, so "123 45" is sent as "123%2045";
            // a null document throws ArgumentNullException.
            return ServiceClient.Get<SuppliesResponse>("supplies?document=" + Uri.EscapeDataString(documentNumber));
        }

        public Task<ServiceResponse> SupplyDetail(string supplyNumber)
        {
            return ServiceClient.Get<SupplyDetailResponse>("supplies/" + Uri.EscapeDataString(supplyNumber));
        }

        public Task<ServiceResponse> HistoricalConsumption(string supplyNumber)
        {
            return ServiceClient.Get<GetHistoricalConsumptionsResponseBR_RIO>("supplies/" + Uri.EscapeDataString(supplyNumber) + "/consumption");
        }
    }
}
