using System.Text.RegularExpressions;
using StandIn;
using Xunit;
using static BradeLia.Droid.Tests.Device;

namespace BradeLia.Droid.Tests
{
    [Collection("phone")]
    public class ReportNoLightTests
    {
        static void FillAndSend(int reason, string reference)
        {
            Phone.Pick("report_no_light_reason", reason);
            Phone.Type("report_no_light_input_reference", reference);
            Phone.Tap("report_no_light_send_submit_button");
        }

        /// <summary>
        /// Gives an empty string when no protocol is rendered.
        /// </summary>
        static string Protocol() => Regex.Match(Phone.Render(), "Protocolo: (\\d+)").Groups[1].Value;

        [Fact]
        public void GuestReportOfAKnownOutageShowsTheRestorationTime()
        {
            EmptyPhone();
            // This guest has one supply, so the report opens directly, and its municipality has a
            // known outage (code 00-05).
            Start("SuppliesFragment", ("ORIGIN", "PUBLIC_REPORT_NO_LIGHT"), ("CLIENT_ID", "987.654.321-00"), ("NAME", "João"));
            Assert.DoesNotContain("addressTextView", Phone.Render());
            Phone.Pick("report_no_light_reason", 1);
            // A blank reference keeps Send disabled.
            Phone.Type("report_no_light_input_reference", " ");
            Assert.False(Phone.Find<Android.Widget.Button>("report_no_light_send_submit_button").Enabled);

            FillAndSend(1, "Em frente à padaria");

            Assert.Equal("Já sabemos da falta de energia na sua região", Text("finish_process_title"));
            Assert.Equal("Previsão de normalização: 18:30 de 15/12/2026", Text("finish_process_text"));
        }

        [Fact]
        public void SignedInReportOpensACaseFromTheSessionAndASecondIsAlreadyKnown()
        {
            SignedIn("3001001");
            Start("ReportNoLightFragment", ("ORIGIN", "PRIVATE_REPORT_NO_LIGHT"));
            // The report opens behind a dialog that must be confirmed first.
            Phone.Tap("btnMessageDialogConfirm");
            FillAndSend(2, "Portão azul");

            Assert.Equal("Falta de energia registrada. Previsão de atendimento:", Text("finish_process_title"));
            // The case is read back from the server so that the request the app built and the
            // four-hour expected time can be checked against the screen.
            var sent = Backend.Get("cases/" + Protocol())["Body"]["ListaSolicitud"][0];
            Assert.Equal((string)sent["FechaEsperadaResolucion"], Text("finish_process_text"));
            Assert.Equal("Maria", (string)sent["Solicitud"]["Nombre"]);
            Assert.Equal("12345678909", (string)sent["Solicitud"]["InformacionContacto"]["NumeroDocumento"]);
            Assert.Equal("603", (string)sent["Solicitud"]["SolicitudSubTipo"]);

            Start("ReportNoLightFragment", ("ORIGIN", "PRIVATE_REPORT_NO_LIGHT"));
            Phone.Tap("btnMessageDialogConfirm");
            // The same supply already has an open emergency case, so the server answers 00-03
            // whatever the reason chosen.
            FillAndSend(0, "Portão azul");
            Assert.Equal("Falta de energia já registrada", Text("finish_process_title"));
        }

        [Fact]
        public void TheScreenCanBeLeftWhileTheNewCaseIsQueried()
        {
            SignedIn("3003001", "3001001");
            Start("SuppliesFragment", ("ORIGIN", "PRIVATE_REPORT_NO_LIGHT"));
            Phone.Pick("fsse_supply_recycler", 0);
            Phone.Tap("btnMessageDialogConfirm");
            Phone.Pick("report_no_light_reason", 2);
            Phone.Type("report_no_light_input_reference", "Portão azul");
            var sent = System.Diagnostics.Stopwatch.StartNew();
            double leftAfter = 0;
            // Back is posted one second ahead; the range check shows it ran while the case was
            // still being queried, and it lands on the supply list.
            Looper.Main.PostDelayed(() => { leftAfter = sent.Elapsed.TotalSeconds; Phone.Back(); }, 1000, null);

            Phone.Tap("report_no_light_send_submit_button");

            Assert.InRange(leftAfter, 1, 2.5);
            Assert.Equal("fragmentSelectSupplies", Phone.Screen);
        }

        [Fact]
        public void GuestCaseCarriesTheGuestsDataAndAnUnknownSupplyFails()
        {
            EmptyPhone();
            Start("SuppliesFragment", ("ORIGIN", "PUBLIC_REPORT_NO_LIGHT"), ("CLIENT_ID", "12345678909"), ("NAME", "Ana"), ("LASTNAME", "Lima"), ("PHONE", "21987650000"));
            Phone.Pick("fsse_supply_recycler", 1);
            FillAndSend(0, "Esquina");

            // Guest name, surname and phone from the arguments must reach the request unchanged.
            var sent = Backend.Get("cases/" + Protocol())["Body"]["ListaSolicitud"][0]["Solicitud"];
            Assert.Equal("Ana", (string)sent["Nombre"]);
            Assert.Equal("Lima", (string)sent["ApellidoPaterno"]);
            Assert.Equal("21987650000", (string)sent["TelefonoPrincipal"]);
            Assert.Equal("12345678909", (string)sent["InformacionContacto"]["NumeroDocumento"]);
            Assert.Equal("3001002", (string)sent["NumeroSuministro"]);

            // An unknown supply gets 00-02 and the failure title.
            SignedIn("3999999");
            Start("ReportNoLightFragment", ("ORIGIN", "PRIVATE_REPORT_NO_LIGHT"));
            Phone.Tap("btnMessageDialogConfirm");
            FillAndSend(0, "Esquina");
            Assert.Equal("Não foi possível registrar", Text("finish_process_title"));
        }
    }
}
