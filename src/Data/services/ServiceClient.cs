/*
 * Sends JSON requests through one shared HttpClient and folds the outcome into a ServiceResponse.
 * Get and Post only build the HttpRequestMessage, and Post serializes its body with Json.NET. Send
 * makes the call, maps a JSON object body to T on a success status, and reads its message on any
 * status. An HttpRequestException becomes StatusCode -1 carrying its message, with
 * SslHandshakeFailed set when the inner exception is an AuthenticationException.
 */
using System;
using System.Net.Http;
using System.Security.Authentication;
using System.Text;
using System.Threading.Tasks;
using Data.services.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Data.services
{
    /// <summary>
    /// The one HTTP client of the facades. The backend's address is the BRADELIA_API_URL setting.
    /// </summary>
    public static class ServiceClient
    {
        /// <summary>
        /// Built once for the process. An unset BRADELIA_API_URL falls back to the loopback
        /// address, and the relative paths given to Get and Post resolve against BaseAddress.
        /// </summary>
        private static readonly HttpClient client = new HttpClient
        {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("BRADELIA_API_URL") ?? "http://127.0.0.1:5080/")
        };

        public static Task<ServiceResponse> Get<T>(string path)
        {
            return Send<T>(new HttpRequestMessage(HttpMethod.Get, path));
        }

        public static Task<ServiceResponse> Post<T>(string path, object body)
        {
            return Send<T>(new HttpRequestMessage(HttpMethod.Post, path)
            {
                Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")
            });
        }

        /// <summary>
        /// A success carries the body's "StatusCode" (0 when it has none); a refusal carries the
        /// HTTP status and the body's "message".
        /// </summary>
        private static async Task<ServiceResponse> Send<T>(HttpRequestMessage request)
        {
            try
            {
                using var response = await client.SendAsync(request).ConfigureAwait(false);
                var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // An empty body, or JSON that is not an object (an array, for instance), leaves
                // body null, so no typed body or message comes from it.
                var body = string.IsNullOrWhiteSpace(json) ? null : JToken.Parse(json) as JObject;
                return new ServiceResponse
                {
                    Success = response.IsSuccessStatusCode,
                    StatusCode = response.IsSuccessStatusCode ? (int?)body?["StatusCode"] ?? 0 : (int)response.StatusCode,
                    ResponseBody = response.IsSuccessStatusCode ? body?.ToObject(typeof(T)) : null,
                    Message = (string)body?["message"]
                };
            }
            catch (HttpRequestException exception)
            {
                return new ServiceResponse
                {
                    StatusCode = -1,
                    Message = exception.Message,
                    SslHandshakeFailed = exception.InnerException is AuthenticationException
                };
            }
        }
    }
}
