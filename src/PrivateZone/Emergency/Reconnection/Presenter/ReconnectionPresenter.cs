/*
 * Checks the user's principal supply and files reconnection requests for it, reporting each
 * outcome to a reconnection view. VerifySupply reads the first stored principal supply and fetches
 * its detail from the supply service. From the supply's state it either opens the request form or
 * goes straight to the finish screen. ReconnectionPayment combines that supply with the stored
 * user session into a new case request and maps the returned status code to a finish screen or an
 * error. Both finish paths build their texts through ReconnectionPaymentConfiguration, and every
 * view call goes through a weak reference that OnDestroy clears.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Bussines.Facade;
using Common.functions;
using Data.models.Home;
using Data.models.Request.Case.Create;
using Data.models.Response.Case.Create;
using Data.models.Response.Case.Retrieve;
using Data.models.Response.Supply.Retrive;
using Data.services.Result;
using System.Linq;
using BradeLia.Droid.Modules.Core;
using BradeLia.Droid.Modules.PrivateZone.Emergency.Reconnection.IView;
using BradeLia.Droid.Modules.SSLExceptionManager;
using Xamarin.Essentials;
using SupplyDetailBody = Data.models.Response.Supply.Retrive.SupplyDetailBody;

namespace BradeLia.Droid.Modules.PrivateZone.Emergency.Reconnection.Presenter
{
    public class ReconnectionPresenter : BasePresenter
    {
        /// <summary>
        /// Held weakly so the presenter does not keep the screen alive; once the view is collected
        /// or OnDestroy runs, View is null and each View?. call does nothing.
        /// </summary>
        private WeakReference<IReconnectionView> weakView;
        private IReconnectionView View => weakView != null && weakView.TryGetTarget(out var view) ? view : null;

        private IReconnectionView.Request request = IReconnectionView.Request.Failure;

        public ReconnectionPresenter(IReconnectionView view)
        {
            this.weakView = new WeakReference<IReconnectionView>(view);
        }

        /// <summary>
        /// Takes the first SupplyPrincipal in the local Realm store, or null when none is stored;
        /// callers query it again each time rather than keeping the result.
        /// </summary>
        private async Task<SupplyPrincipal> GetSupplyPrincipal() { return DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault(); }

        /// <summary>
        /// async void: callers fire it and cannot await it; results reach the screen only through
        /// the view callbacks.
        /// </summary>
        public async void VerifySupply()
        {
            if (await GetSupplyPrincipal() == null)
            {
                View?.ShowError();
                return;
            }

            var supplyBusinessFacade = new SupplyBusinessFacade();
            // Queries the store a second time for the supply code; the null check above is what
            // lets this member access go through.
            var response = await supplyBusinessFacade.SupplyDetail((await GetSupplyPrincipal()).CodigoSuministro);

            if (response.Success)
            {
                // Only a successful call with status code 0 and a non-blank EstadoSuministro
                // reaches the switch; every other combination ends in ShowError.
                if (response.StatusCode == 0)
                {
                    SupplyDetailBody body = ((SupplyDetailResponse)response.ResponseBody).Body;

                    if (body != null && !string.IsNullOrWhiteSpace(body.EstadoSuministro))
                    {
                        switch (body.EstadoSuministro)
                        {
                            // State "0" skips the form and shows the finish screen with the
                            // NOT_DELIVERED texts, "1" shows the reconnection form, and any other
                            // value is an error.
                            case "0":
                                View?.NavigateToFinishProcess(ReconnectionPaymentConfiguration((int)ReconnectionStatusCode.NOT_DELIVERED));
                                break;
                            case "1":
                                View?.ShowReconnectionData();
                                break;
                            default:
                                View?.ShowError();
                                break;
                        }
                    }
                    else
                        View?.ShowError();
                }
                else
                    View?.ShowError();
            }
            else
            {
                View?.ShowError();
            }
        }

        /// <summary>
        /// Takes the request subtype and the reference point entered on the form; the supply and
        /// contact fields come from the stored principal supply and user session, and without
        /// either the view gets ShowError.
        /// </summary>
        public async void ReconnectionPayment(int requestSubType, string referencePoint)
        {
            if (GetSupplyPrincipal().Result == null)
            {
                View?.ShowError();
                return;
            }

            var caseBusinessFacade = new CaseBusinessFacade();

            var userSession = DataManager.RealmInstance.All<Data.models.Session.UserSession>().FirstOrDefault();

            if (null != userSession)
            {
                var supplyPrincipal = GetSupplyPrincipal().Result;

                // Address, municipality and supply code come from the principal supply; name,
                // phone, email and document data come from the session's userData; the remaining
                // fields are fixed values sent as they are.
                var newCaseReconnectionRequestBody = new Data.models.Request.Case.Create.NewCaseReconnectionRequestBR_RIO.NewCaseReconnectionRequestBodyBR_RIO()
                {
                    TipoSolicitud = "17",

                    SolicitudSubTipo = requestSubType.ToString(),

                    NumeroSuministro = supplyPrincipal.CodigoSuministro,

                    Direccion = supplyPrincipal.Direccion,
                    Nombre = userSession.userData.Nombre,
                    ApellidoPaterno = userSession.userData.ApellidoPaterno,
                    CodigoEmpresa = "2005",
                    TelefonoPrincipal = userSession.userData.TelefonoPrincipal,
                    Email = userSession.userData.Email,
                    CodigoMunicipio = supplyPrincipal.CodigoMunicipio,
                    InformacionContacto = new InformacionContacto()
                    {
                        NombreContacto = userSession.userData.Nombre,
                        NumeroDocumento = userSession.userData.IdCliente,
                        TipoDocumento = userSession.userData.TipoDocumentoIdentidad
                    },
                    LegibilidadMedidor = false,
                    InformacionDireccion = new InformacionDireccion()
                    {
                        PuntoReferencia = referencePoint
                    },
                    evvanixID = "",
                    Nota = "",
                    Estado = "ESTA001",
                    Canal = "IMOBI"
                };

                var serviceResponse = await caseBusinessFacade.NewRequestReconnection(newCaseReconnectionRequestBody);

                // Null when the body is not a NewRequestResponse; it is read only in the EXECUTE
                // branch, for the case number.
                var bindedResponse =
                    serviceResponse.ResponseBody as NewRequestResponse;

                // EXECUTE, VALIDATE and NOT_DELIVERED each open the finish screen with their own
                // texts, and only EXECUTE carries a case number; SERVICE_ERROR has its own message
                // and any other code is a generic error.
                if (serviceResponse.StatusCode.Equals((int)ReconnectionStatusCode.EXECUTE))
                {
                    View?.NavigateToFinishProcess(
                        ReconnectionPaymentConfiguration((int)ReconnectionStatusCode.EXECUTE, bindedResponse.Body.NumeroCaso)
                    );
                }
                else if (serviceResponse.StatusCode.Equals((int)ReconnectionStatusCode.VALIDATE))
                {
                    View?.NavigateToFinishProcess(
                        ReconnectionPaymentConfiguration((int)ReconnectionStatusCode.VALIDATE)
                    );
                }
                else if (serviceResponse.StatusCode.Equals((int)ReconnectionStatusCode.NOT_DELIVERED))
                {
                    View?.NavigateToFinishProcess(
                        ReconnectionPaymentConfiguration((int)ReconnectionStatusCode.NOT_DELIVERED)
                    );
                }
                else if (serviceResponse.StatusCode.Equals((int)ReconnectionStatusCode.SERVICE_ERROR))
                {
                    View?.ShowServiceOtherCode();
                }
                else
                {
                    View?.ShowError();
                }
            }
            else
            {
                View?.ShowError();
            }
        }

        /// <summary>
        /// Maps one of three status codes to the finish-screen texts. Title and body come from
        /// string resources chosen by two parallel switches, so a code added to one must be added
        /// to the other. Any other code throws ArgumentOutOfRangeException.
        /// </summary>
        private static ReconnectionConfig ReconnectionPaymentConfiguration(int statusCode, string caseNumber = "")
        {
            var title = statusCode switch
            {
                (int)ReconnectionStatusCode.EXECUTE => Platform.AppContext.GetString(Resource.String.reconnection_info_title_1),
                (int)ReconnectionStatusCode.VALIDATE => Platform.AppContext.GetString(Resource.String.reconnection_info_title_2),
                (int)ReconnectionStatusCode.NOT_DELIVERED => Platform.AppContext.GetString(Resource.String.reconnection_info_title_3),
                _ => throw new ArgumentOutOfRangeException(nameof(statusCode), statusCode, null)
            };
            var body = statusCode switch
            {
                (int)ReconnectionStatusCode.EXECUTE => Platform.AppContext.GetString(Resource.String.reconnection_info_subtitle_1),
                (int)ReconnectionStatusCode.VALIDATE => Platform.AppContext.GetString(Resource.String.reconnection_info_subtitle_2),
                (int)ReconnectionStatusCode.NOT_DELIVERED => Platform.AppContext.GetString(Resource.String.reconnection_info_subtitle_3),
                _ => throw new ArgumentOutOfRangeException(nameof(statusCode), statusCode, null)
            };
            // Only EXECUTE gets a protocol line, formed by passing the case number into the
            // protocol resource string; the other codes keep an empty protocol.
            var caseNumberToProtocol = "";
            if (statusCode == (int)ReconnectionStatusCode.EXECUTE)
            {
                caseNumberToProtocol = Platform.AppContext.GetString(Resource.String.reconnection_info_protocol, caseNumber);
            }
            return new ReconnectionConfig()
            {
                title = title,
                body = body,
                protocol = caseNumberToProtocol,
                statusCode = statusCode,
                status = "INFO_STATUS",
                isValidSupply = false
            };
        }

        /// <summary>
        /// Clearing the reference makes View return null, so callbacks from requests still running
        /// after the screen closes are dropped.
        /// </summary>
        public override void OnDestroy()
        {
            weakView = null;
        }
        public override void ShowSslExceptionAlert()
        {
            View?.NavigateToSslAlert();
        }
    }
}
