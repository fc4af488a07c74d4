using System.Threading.Tasks;
using Data.services.Result;
using BradeLia.Droid.Modules.Core;

namespace BradeLia.Droid.Modules.SSLExceptionManager
{
    public static class SSLExceptionManagerCore
    {
        /// <summary>
        /// True, after the presenter has shown the SSL alert, only for a call that failed on the TLS
        /// handshake. It completes at once, so callers may read Result on the main thread.
        /// </summary>
        public static Task<bool> RetrieveResponse(ServiceResponse response, BasePresenter presenter)
        {
            if (response.SslHandshakeFailed)
            {
                presenter.ShowSslExceptionAlert();
            }
            return Task.FromResult(response.SslHandshakeFailed);
        }
    }
}
