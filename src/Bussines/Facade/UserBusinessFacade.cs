/*
 * Builds the user-account requests of sign-up, migration and reverse merge: lookups by e-mail and
 * document, account creation, consents, and the one-time code that confirms an e-mail. Each method
 * forms a path and query from escaped values, hands it to ServiceClient and returns its task. Only
 * GetUrlResetPasswordSFForBrazilRegions works on its own, building a page address from a setting.
 */
using System;
using System.Threading.Tasks;
using Bussines.Base;
using Data.models.Request.User.Retrieve;
using Data.models.Response.Client;
using Data.models.Response.User.Create;
using Data.models.Response.User.Retrieve;
using Data.services;
using Data.services.Result;

namespace Bussines.Facade
{
    public class UserBusinessFacade : BusinessBase<UserBusinessFacade>
    {
        /// <summary>
        /// The password reset page of a region, from the BRADELIA_RESET_PASSWORD_URL setting, where
        /// "{0}" stands for the region.
        /// </summary>
        public static string GetUrlResetPasswordSFForBrazilRegions(string region)
        {
            // An unset setting falls back to the built-in pattern. string.Format then puts the
            // region where "{0}" is, so a pattern without it comes back unchanged, and stray
            // braces throw FormatException.
            var url = Environment.GetEnvironmentVariable("BRADELIA_RESET_PASSWORD_URL") ?? "https://www.utility-portal.example/pt/recuperar-senha.html?regiao={0}";
            return string.Format(url, region);
        }

        public Task<ServiceResponse> ReverseMergeAccount(ReverseMergeRequest request)
        {
            return ServiceClient.Post<ReverseMergeResponse>("users/reverse-merge", request);
        }

        public Task<ServiceResponse> GetUserAccountsParameters(string email, string personalId, string personalIdCountry)
        {
            // A null e-mail or personalId throws ArgumentNullException; a null country is sent as
            // an empty country= value.
            return ServiceClient.Get<GetUserAccountsResponse>($"users/accounts?email={Uri.EscapeDataString(email)}&personalId={Uri.EscapeDataString(personalId)}&country={Uri.EscapeDataString(personalIdCountry ?? "")}");
        }

        public Task<ServiceResponse> NotifyMigrationUser(string countryCode, string evvanixId)
        {
            // The id is escaped as one path segment; the country code goes into the body as a
            // countryCode field.
            return ServiceClient.Post<VerifyOTPResponse>($"users/{Uri.EscapeDataString(evvanixId)}/notify-migration", new { countryCode });
        }

        public Task<ServiceResponse> SearchAccountInfo(string email, string personalId, string phone, string countryCode)
        {
            return ServiceClient.Get<SearchAccountResponse>($"users/search?email={Uri.EscapeDataString(email)}&country={countryCode}");
        }

        public Task<ServiceResponse> GetClient(string documentNumber)
        {
            // A null document becomes the empty string, so the request goes to clients/ with no
            // number.
            return ServiceClient.Get<ClientResponse>("clients/" + Uri.EscapeDataString(documentNumber ?? ""));
        }

        public Task<ServiceResponse> RetrieveConsents()
        {
            return ServiceClient.Get<RetrieveConsentsResponse>("consents");
        }

        /// <summary>
        /// Creates a unified account; the answer is its AccountInfo.
        /// </summary>
        public Task<ServiceResponse> CreateUser(object newUser)
        {
            return ServiceClient.Post<AccountInfo>("users", newUser);
        }

        /// <summary>
        /// Sends a one-time code to the e-mail, for "REGISTRATION" or "MIGRATION".
        /// </summary>
        public Task<ServiceResponse> SendOTP(string email, string type)
        {
            return ServiceClient.Post<VerifyOTPResponse>("otp/send", new { email, type });
        }

        public Task<ServiceResponse> VerifyOTP(string email, string code)
        {
            return ServiceClient.Post<VerifyOTPResponse>("otp/verify", new { email, code });
        }
    }
}
