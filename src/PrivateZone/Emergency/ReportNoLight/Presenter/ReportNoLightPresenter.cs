/*
 * Builds and sends an outage report and turns the reply into the finish screen of
 * IReportNoLightView. SendReport picks a public or a private body and posts it with
 * CaseBusinessFacade. The public body is built from the contact data the view received as
 * arguments. The private body is built from the supply and user session in the local Realm store.
 * ValidateResponse then branches on the reply's result code; for the case-created code it polls
 * the case with GetConsultaCaso until an expected resolution date appears or five tries pass.
 * GetCodeReason, shared by form validation and both bodies, turns the chosen reason text into its
 * code.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Bussines.Facade;
using Common.functions;
using Data.models.Request.Case.Create;
using Data.models.Response.Case.Create;
using Data.models.Response.Case.Retrieve;
using System.Linq;
using Data.models.Response.User.Retrieve;
using BradeLia.Droid.Modules.Constants;
using BradeLia.Droid.Modules.Core;
using BradeLia.Droid.Modules.PrivateZone.Emergency.ReportNoLight.IView;
using BradeLia.Droid.Modules.SSLExceptionManager;
using BradeLia.Droid.Modules.Utils;
using Xamarin.Essentials;
using ListaDocumento = Data.models.Request.Case.Create.ListaDocumento;
using static BradeLia.Droid.Modules.Constants.ReportNoLightConstants.Request;
using Semaphore = System.Threading.Semaphore;
using Bussines.Base;

namespace BradeLia.Droid.Modules.PrivateZone.Emergency.ReportNoLight.Presenter
{
    public class ReportNoLightPresenter : BasePresenter
    {
        /// <summary>
        /// Application context, used to read the resource strings for the result screens.
        /// </summary>
        private Context context = Platform.AppContext;
        private IReportNoLightView view;
        private bool responseGetConsultaCaso = false;
        /// <summary>
        /// Hold the date and time parts of the estimated time sent with a "00-05" reply.
        /// </summary>
        private string finishDate = string.Empty;
        private string finishTime = string.Empty;
        public ReportNoLightPresenter(IReportNoLightView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Public-mode screens get the supply number shown on the supply component.
        /// </summary>
        public void SetTypeView()
        {
            if (view.GetOrigin() == "PUBLIC_REPORT_NO_LIGHT")
                view.SetSupplyNumber();
        }
        /// <summary>
        /// Submit depends only on a non-blank reference and a reason whose text maps to a code; the
        /// observation may stay empty, and a reference of only spaces keeps the button disabled.
        /// </summary>
        public void ValuesHaveChanged()
        {
            if (
                !string.IsNullOrWhiteSpace(view.GetReference()) &&
                !string.IsNullOrEmpty(view.GetReasonSelected()) &&
                !string.IsNullOrEmpty(GetCodeReason())
            )
                view.EnableSubmitButton();
            else
                view.DisableSubmitButton();
        }
        /// <summary>
        /// Finds the position of the selected reason text in the view's reasons array and returns
        /// SUB_REASON_ARRAY at the same position; for example, picking the third listed text
        /// returns SUB_REASON_ARRAY[2]. Text matching no entry gives an empty string, which keeps
        /// submit disabled. The two arrays must keep the same order.
        /// </summary>
        private string GetCodeReason()
        {
            var reasons = view?.GetReasonsTexts();

            var reasonsCode = SUB_REASON_ARRAY;

            // The first match wins, so duplicate reason texts map to the earlier code.
            foreach (var (value, i) in reasons.Select((value, i) => ( value, i )))
            {
                if (value == view?.GetReasonSelected())
                    return reasonsCode[i];
            }
            return string.Empty;
        }
        /// <summary>
        /// async void, so the caller gets no task to await; the result reaches the screen only
        /// through the view callbacks.
        /// </summary>
        public async void SendReport()
        {
            var body = view.GetOrigin() == "PUBLIC_REPORT_NO_LIGHT" ? GetPublicReport() : GetPrivateReport();

            var response = await CaseBusinessFacade.Instance.NewRequestEmergencies(body);

            // When the SSL exception manager reports that it handled the response, the reply is
            // not evaluated further.
            if (SSLExceptionManagerCore.RetrieveResponse(response, this).Result)
                return;

            ValidateResponse(response);
        }
        /// <summary>
        /// Reads the first principal supply and user session from Realm. Without a session the
        /// name, phone, email and document fields are sent empty, while Nombre becomes null;
        /// without a supply the address, supply and municipality become null. Second name, surnames
        /// and email are lowercased and trimmed; the first name is sent as stored.
        /// </summary>
        private NewCaseBody GetPrivateReport()
        {
            var supplyPrincipal = DataManager.RealmInstance
                .All<Data.models.Home.SupplyPrincipal>()
                .FirstOrDefault();

            var userSession = DataManager.RealmInstance
                .All<Data.models.Session.UserSession>()
                .FirstOrDefault()?.userData;

            // The request type is the fixed "6" here, while the public body takes it from the
            // view's resource string; both bodies share the reason code, company code, token,
            // state and channel values.
            var body = new NewCaseBody()
            {
                Nombre = userSession?.Nombre,
                SegundoNombre = userSession != null && userSession.SegundoNombre != null ? userSession.SegundoNombre.ToLower().Trim() : "",
                ApellidoPaterno = userSession != null && userSession.ApellidoPaterno != null ? userSession.ApellidoPaterno.ToLower().Trim() : "",
                ApellidoMaterno = userSession != null && userSession.ApellidoMaterno != null ? userSession.ApellidoMaterno.ToLower().Trim() : "",
                TelefonoPrincipal = userSession != null && userSession.TelefonoPrincipal != null ? userSession.TelefonoPrincipal : "",
                TelefonoSecundario = userSession != null && userSession.TelefonoSecundario != null ? userSession.TelefonoSecundario : "",
                Direccion = supplyPrincipal?.Direccion,
                Nota = view?.GetObservation(),
                CodigoEmpresa = "2005",
                Email = userSession != null && userSession.Email != null ? userSession.Email.ToLower().Trim() : "",
                TipoAtencion = "",
                TipoSolicitud = "6",
                SolicitudSubTipo = GetCodeReason(),
                NumeroSuministro = supplyPrincipal?.CodigoSuministro,
                CodigoMunicipio = supplyPrincipal?.CodigoMunicipio,
                InformacionDireccion = new InformacionDireccion()
                {
                    PuntoReferencia = view?.GetReference()
                },
                InformacionContacto = new InformacionContacto()
                {
                    NumeroDocumento = userSession != null && userSession.IdCliente != null ? userSession.IdCliente : ""
                },
                ListaDocumento = new List<ListaDocumento>
                {
                    new ListaDocumento()
                    {
                        ArchivoAdjunto = "",
                        Tipo = ""
                    }
                },
                Token = "1",
                evvanixID = "",
                Estado = "ESTA001",
                Canal = "BRPP"
            };

            return body;
        }

        /// <summary>
        /// Uses only the values the fragment read from its arguments plus the deserialized supply;
        /// second surname, secondary phone and email are sent empty.
        /// </summary>
        private NewCaseBody GetPublicReport()
        {
            var supply = view.GetSupply();

            var body = new NewCaseBody()
            {
                Nombre = view?.GetName(),
                SegundoNombre = "",
                ApellidoPaterno = view?.GetLastName(),
                ApellidoMaterno = "",
                TelefonoPrincipal = view?.GetPhone(),
                TelefonoSecundario = "",
                Direccion = supply.Direccion,
                Nota = view?.GetObservation(),
                CodigoEmpresa = "2005",
                Email = string.Empty,
                TipoAtencion = "",
                TipoSolicitud = view.GetCodeByReport(),
                SolicitudSubTipo = GetCodeReason(),
                NumeroSuministro = supply.CodigoSuministro,
                CodigoMunicipio = supply.CodigoMunicipio,
                InformacionDireccion = new InformacionDireccion()
                {
                    PuntoReferencia = view?.GetReference()
                },
                InformacionContacto = new InformacionContacto()
                {
                    NumeroDocumento = view?.GetUserID()
                },
                ListaDocumento = new List<ListaDocumento>
                {
                    new ListaDocumento()
                    {
                        ArchivoAdjunto = "",
                        Tipo = ""
                    }
                },
                Token = "1",
                evvanixID = "",
                Estado = "ESTA001",
                Canal = "BRPP"
            };

            return body;
        }

        /// <summary>
        /// Maps the creation reply to a screen. A body that is not a NewRequestEmergenciesResponse
        /// is a service error. "00-01" polls the new case. "00-02" and "00-03" show fixed
        /// server-problem and second success texts. "00-05" shows an estimated time, and any other
        /// code is a service error.
        /// </summary>
        private async void ValidateResponse(Data.services.Result.ServiceResponse response)
        {
            var bindedResponse = response.ResponseBody as Data.models.Response.Case.Create.NewRequestEmergenciesResponse;

            if (bindedResponse == null)
            {
                view?.ShowErrorService();
                return;
            }
            if (bindedResponse.Body.CodigoResultado == "00-01")
            {
                string caseNumber = string.Empty;

                // Without a case number nothing is polled and this branch shows no screen.
                if (bindedResponse.Body.NumeroCaso != null)
                {
                    caseNumber = bindedResponse.Body.NumeroCaso;
                    var getConsultaCaso = await GetConsultaCaso(caseNumber);
                    var caseRetrieveResponse = getConsultaCaso.ResponseBody as CaseRetrieveResponseBR_RIO;

                    if (caseRetrieveResponse != null)
                    {
                        // Success needs result code "0" and a resolution date on the first listed
                        // request; that date text is shown as received, with the case number as
                        // the second line.
                        if (caseRetrieveResponse.Body.CodigoResultado == "0" && caseRetrieveResponse.Body.ListaSolicitud[0].FechaEsperadaResolucion != null)
                        {
                            view?.ShowFinishProcess(
                                context.GetString(Resource.String.report_no_light_success_title),
                                caseRetrieveResponse.Body.ListaSolicitud[0].FechaEsperadaResolucion,
                                context.GetString(Resource.String.report_no_light_success_case_number, caseNumber)
                            );
                        }
                        else
                        {
                            // Failure still names the case, and the case-number line is dropped
                            // when caseNumber is empty.
                            view?.ShowFinishProcess(
                                context.GetString(Resource.String.report_no_light_failure_title),
                                context.GetString(Resource.String.report_no_light_failure_message),
                                string.IsNullOrEmpty(caseNumber) ? string.Empty : context.GetString(Resource.String.report_no_light_success_case_number, caseNumber)
                            );
                        }
                    }
                    else
                    {
                        view?.ShowFinishProcess(
                            context.GetString(Resource.String.report_no_light_failure_title),
                            context.GetString(Resource.String.report_no_light_failure_message),
                            string.IsNullOrEmpty(caseNumber) ? string.Empty : context.GetString(Resource.String.report_no_light_success_case_number, caseNumber)
                        );
                    }
                }
            }
            else if (bindedResponse.Body.CodigoResultado == "00-02")
            {
                view?.ShowFinishProcess(
                    context.GetString(Resource.String.report_no_light_failure_title_server),
                    context.GetString(Resource.String.report_no_light_failure_message_server),
                    string.Empty
                );
            }
            else if (bindedResponse.Body.CodigoResultado == "00-03")
            {
                view?.ShowFinishProcess(
                    context.GetString(Resource.String.report_no_light_success_title_2),
                    context.GetString(Resource.String.report_no_light_success_message_2),
                    string.Empty
                );
            }
            else if (bindedResponse.Body.CodigoResultado == "00-05")
            {
                string date = string.Empty;
                // An absent or empty TiempoEstNorm goes straight to the error text.
                if (bindedResponse.Body.TiempoEstNorm != null && !string.IsNullOrEmpty(bindedResponse.Body.TiempoEstNorm))
                {
                    
                    // The converted value is read as "dd/MM/yyyy HH:mm" and split into date and
                    // time; if either part comes back empty the error text is shown instead. The
                    // valid text receives the time first, then the date.
                    string convertDateTime = DateUtils.ConvertDateOnProtocolQuery(bindedResponse.Body.TiempoEstNorm);
                    finishDate = ValidationUtility.GetDateFromDateAndTime(convertDateTime, "dd/MM/yyyy HH:mm", "dd/MM/yyyy");
                    finishTime = ValidationUtility.GetTimeFromDateAndTime(convertDateTime, "dd/MM/yyyy HH:mm", "HH:mm");
                    if (!string.IsNullOrEmpty(finishDate) && !string.IsNullOrEmpty(finishTime)) 
                    {
                        date = context.GetString(Resource.String.valid_date_emergency, finishTime, finishDate);
                    }
                    else  
                    {
                        date = context.GetString(Resource.String.valid_date_emergency_error);
                    }
                }
                else  
                {
                    date = context.GetString(Resource.String.valid_date_emergency_error);
                } 
                view?.ShowFinishProcess(
                    context.GetString(Resource.String.service_problems_electric_light_success),
                    date,
                    string.Empty
                );
            }
            else
            {
                view?.ShowErrorService();
            }
        }

        /// <summary>
        /// Polls the case up to five times, waiting 3 seconds before each request, so a case that
        /// never gets a date costs about 15 seconds of waits plus five requests. It stops early on
        /// result code "0" with a resolution date on the first request. Otherwise it returns
        /// whatever the last request returned, which the caller checks again.
        /// </summary>
        private async Task<Data.services.Result.ServiceResponse> GetConsultaCaso(string caseNumber)
        {
            int tried = 0;
            Data.services.Result.ServiceResponse finalResponse;
            do
            {
                // The wait yields the main thread, so the screen keeps answering while it polls.
                await Task.Delay(3000);
                finalResponse = await CaseBusinessFacade.Instance.GetRequestsBR_RIO(caseNumber);

                // A body of the wrong type counts as a failed try and the loop goes on.
                if (!(finalResponse.ResponseBody is CaseRetrieveResponseBR_RIO bindedResponse))
                {
                    responseGetConsultaCaso = false;
                }
                else if (bindedResponse.Body.CodigoResultado == "0" && bindedResponse.Body.ListaSolicitud[0].FechaEsperadaResolucion != null)
                {
                    responseGetConsultaCaso = true;
                    break;
                }
                tried++;
            } while (tried < 5);

            return finalResponse;
        }
        public override void OnDestroy()
        {
            // Dropping the view turns the later view?. calls into no-ops for replies that arrive
            // after the screen closes.
            view = null;
        }
        public override void ShowSslExceptionAlert()
        {
            view?.NavigateToSslAlert();
        }
    }
}
