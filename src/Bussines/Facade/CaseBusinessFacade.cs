/*
 * Sends the case requests of the emergency, reconnection and case-lookup flows through
 * ServiceClient; each method returns the client's task unawaited, and the caller awaits it.
 */
using System;
using System.Threading.Tasks;
using Bussines.Base;
using Data.models.Request.Case.Create;
using Data.models.Request.Case.Create.NewCaseReconnectionRequestBR_RIO;
using Data.models.Response.Case.Create;
using Data.models.Response.Case.Retrieve;
using Data.services;
using Data.services.Result;

namespace Bussines.Facade
{
    /// <summary>
    /// Shared through Instance; it keeps no state of its own.
    /// </summary>
    public class CaseBusinessFacade : BusinessBase<CaseBusinessFacade>
    {
        public Task<ServiceResponse> NewRequestEmergencies(NewCaseBody body)
        {
            return ServiceClient.Post<NewRequestEmergenciesResponse>("cases/emergency", body);
        }

        public Task<ServiceResponse> GetRequestsBR_RIO(string caseNumber)
        {
            // EscapeDataString keeps the case number one path segment, so "12/3" becomes "12%2F3";
            // a null number throws ArgumentNullException.
            return ServiceClient.Get<CaseRetrieveResponseBR_RIO>("cases/" + Uri.EscapeDataString(caseNumber));
        }

        /// <summary>
        /// The answer's StatusCode is a ReconnectionStatusCode.
        /// </summary>
        public Task<ServiceResponse> NewRequestReconnection(NewCaseReconnectionRequestBodyBR_RIO body)
        {
            return ServiceClient.Post<NewRequestResponse>("cases/reconnection", body);
        }
    }
}
